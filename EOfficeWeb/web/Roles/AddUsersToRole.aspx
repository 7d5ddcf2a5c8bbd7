<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddUsersToRole.aspx.cs" Inherits="Modules_Users_Admin_AddUsersToRole" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>用户加入角色</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>人员：</td><td><asp:ListBox ID="lbUserName" runat="server" Rows="8" Width="200"></asp:ListBox></td></tr>
        <tr><td>角色：</td><td><asp:DropDownList ID="ddlRoleName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoleName_SelectedIndexChanged1"></asp:DropDownList></td></tr>
        <tr><td>角色许可：</td><td><asp:ListBox ID="lbRolePermission" runat="server" Rows="8" Width="200"></asp:ListBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnAdd" runat="server" Text="加入角色" OnClick="btnAdd_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="返 回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
