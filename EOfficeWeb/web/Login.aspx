<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="Loginw" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>办公自动化系统 - 登录</title>
</head>
<body style="text-align:center;font-size:12px">
    <form id="form1" runat="server">
    <img src="<%= loginPicUrl %>" alt="" width="400" height="120" /><br />
    <table style="margin:auto">
        <tr><td>用户名：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>密　码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td>验证码：</td><td><asp:TextBox ID="txtCheckCode" runat="server" MaxLength="5" Width="60"></asp:TextBox>
            <img src="CheckCode.aspx" alt="验证码" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnLogin" runat="server" Text="登 录" OnClick="btnLogin_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
