<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_ExtEmail_Login.aspx.cs" Inherits="Email_ExtEmail_Login" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>登录外部邮箱</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="120" align="right">邮箱地址：</td><td><asp:Label ID="lbEmailName" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">邮箱密码：</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnsubmint" runat="server" Text="登录并收取邮件" OnClick="btnsubmint_click" />
                <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
