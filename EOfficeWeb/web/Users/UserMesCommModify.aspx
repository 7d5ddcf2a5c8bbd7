<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserMesCommModify.aspx.cs" Inherits="Users_UserMesCommModify" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>修改用户信息</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>登录ID：</td><td><asp:TextBox ID="txtNickName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="txtRealName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>性别：</td><td><asp:DropDownList ID="DropDownList1" runat="server">
            <asp:ListItem Value="男">男</asp:ListItem>
            <asp:ListItem Value="女">女</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr><td>出生日期：</td><td><cc1:InputCalendar ID="InputCalendar1" runat="server" /></td></tr>
        <tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtPhone" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>手机：</td><td><asp:TextBox ID="txtMobilePhone" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>部门：</td><td><asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td></tr>
        <tr><td>职务：</td><td><asp:DropDownList ID="ddlDuty" runat="server"></asp:DropDownList></td></tr>
        <tr><td colspan="2">
            <asp:Button ID="btnModify" runat="server" Text="修 改" OnClick="btnModify_Click" />
            <asp:Button ID="btnSetPwd" runat="server" Text="初始化密码" OnClick="btnSetPwd_Click" OnClientClick="return confirm('确定将密码初始化为aaaaaa吗？');" />
            <asp:Button ID="btnDept" runat="server" Text="设为单位管理员" OnClick="btnDept_Click" />
            <asp:Button ID="btnSuper" runat="server" Text="设为超级管理员" OnClick="btnSuper_Click" OnClientClick="return confirm('设置后您将不再是超级管理员，并需重新登录，确定吗？');" />
            <asp:Button ID="btnCancel" runat="server" Text="返 回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
