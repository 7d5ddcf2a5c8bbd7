<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserMesPersonalModify.aspx.cs" Inherits="Users_UserMesPersonalModify" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>个人资料修改</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:Label ID="lblTitle" runat="server" Text="个人资料修改"></asp:Label>
    <table>
        <tr><td>登录ID：</td><td><asp:TextBox ID="txtNickName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="txtRealName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>性别：</td><td><asp:TextBox ID="txtSex" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>出生日期：</td><td><cc1:InputCalendar ID="InputCalendar1" runat="server" /></td></tr>
        <tr><td>单位：</td><td><asp:TextBox ID="txtUnits" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>部门：</td><td><asp:TextBox ID="txtDept" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>职务：</td><td><asp:TextBox ID="txtDuty" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="255"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtPhone" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>手机：</td><td><asp:TextBox ID="txtMobilePhone" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>原密码：</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>（必填）</td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>（不修改密码请留空）</td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="txtCheckPassword" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnModify" runat="server" Text="修 改" OnClick="btnModify_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
