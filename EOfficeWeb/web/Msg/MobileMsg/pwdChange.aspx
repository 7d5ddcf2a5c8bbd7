<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_PwdChange.aspx.cs" Inherits="Msg_MobileMsg_PwdChange" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>短信平台密码修改</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="100" align="right">序列号：</td><td><asp:TextBox ID="Snh" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">新密码：</td><td><asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td></td><td><asp:Button ID="btnPwdChange" runat="server" Text="修改密码" OnClick="btnPwdChange_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
