<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_Html.aspx.cs" Inherits="Rss_Add_Html" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>添加网页</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="Table2" runat="server" cellpadding="3">
        <tr><td>网页地址：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="360"></asp:TextBox></td></tr>
        <tr><td>类别：</td><td><asp:DropDownList ID="ddlClassName" runat="server"></asp:DropDownList></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添 加" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="取 消" OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
