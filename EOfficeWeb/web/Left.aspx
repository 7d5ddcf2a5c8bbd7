<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Left.aspx.cs" Inherits="Left" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>导航</title>
</head>
<body style="margin:0;background:#6699cc;font-size:12px">
    <form id="form1" runat="server">
    <asp:Image ID="Image1" runat="server" ImageUrl="images/treeImages/top.gif" />
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:TreeView ID="TreeView1" runat="server" ShowLines="true" ExpandDepth="1" NodeStyle-ForeColor="Black"></asp:TreeView>
    </form>
</body>
</html>
