<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Resourceleft.aspx.cs" Inherits="Resource_Resourceleft" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源类别</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <a href="Resources.aspx" target="ResourceMain">全部类别</a>
    <asp:TreeView ID="TreeView1" runat="server" ShowLines="true"></asp:TreeView>
    </form>
</body>
</html>
