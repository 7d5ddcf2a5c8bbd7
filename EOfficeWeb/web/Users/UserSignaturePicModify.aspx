<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserSignaturePicModify.aspx.cs" Inherits="Users_UserSignaturePicModify" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>签名密码修改</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:Label ID="lbMes" runat="server" ForeColor="Red"></asp:Label>
    <table>
        <tr><td>原密码：</td><td><asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="txtCompPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="修 改" OnClick="btnSubmint_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
