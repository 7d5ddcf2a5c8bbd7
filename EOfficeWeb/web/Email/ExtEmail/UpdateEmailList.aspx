<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailList.aspx.cs" Inherits="Email_ExtEmail_UpdateEmailList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>修改外部邮箱</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="120" align="right">邮箱地址：</td><td><asp:TextBox ID="txtEmailName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">接收服务器(POP3)：</td><td><asp:TextBox ID="txtpop" runat="server" MaxLength="50"></asp:TextBox>
            端口：<asp:TextBox ID="txtPopPort" runat="server" Width="50" Text="110"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">发送服务器(SMTP)：</td><td><asp:TextBox ID="txtsmtp" runat="server" MaxLength="50"></asp:TextBox>
            端口：<asp:TextBox ID="txtSmtpPort" runat="server" Width="50" Text="25"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">发件人名称：</td><td><asp:TextBox ID="txtSender" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">登录方式：</td><td><asp:RadioButton ID="rbUserName" runat="server" GroupName="LoginType" Text="用户名登录" />
            <asp:RadioButton ID="rbHostName" runat="server" GroupName="LoginType" Text="邮箱地址登录" /></td></tr>
        <tr bgcolor="#ffffff"><td align="right">原密码：</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">新密码：</td><td><asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">确认新密码：</td><td><asp:TextBox ID="txtCompareNewPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">&nbsp;</td><td><asp:CheckBox ID="cbIsDel" runat="server" Text="收取后删除服务器上的邮件" /></td></tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnsubmint" runat="server" Text="确定" OnClick="btnsubmint_click" />
                <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
