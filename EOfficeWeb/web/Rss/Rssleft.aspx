<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Rssleft.aspx.cs" Inherits="Rss_Rssleft" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>RSS类别</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <a href="Rss.aspx" target="ResourceMain">全部类别</a>
    <asp:TreeView ID="TreeView1" runat="server" ShowLines="true"></asp:TreeView>
    </form>
</body>
</html>
