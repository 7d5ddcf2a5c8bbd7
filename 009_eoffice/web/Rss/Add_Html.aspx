<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_Html.aspx.cs" Inherits="Rss_Add_Html" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>添加网页</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>网页地址：<asp:TextBox ID="TextBox1" runat="server" Width="360"></asp:TextBox>
        类别：<asp:DropDownList ID="ddlClassName" runat="server"></asp:DropDownList>
        <asp:Button ID="Button1" runat="server" Text="添 加" OnClick="Button1_Click" /></div>
    </form>
</body>
</html>
