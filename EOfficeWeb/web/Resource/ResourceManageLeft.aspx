<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceManageLeft.aspx.cs" Inherits="Resource_ResourceManageLeft" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源类别</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <a href="ResourceManageMain.aspx" target="ResourceManageMain">全部类别</a>
    <asp:TreeView ID="TreeView1" runat="server" ShowLines="true"></asp:TreeView>
    </form>
</body>
</html>
