<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PermissionSet.aspx.cs" Inherits="Roles_PermissionSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>许可设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>角色名称：</td><td><asp:TextBox ID="txtRoleName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>所属单位：</td><td><asp:TextBox ID="txtRoleUnits" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>许可类别：</td><td><asp:DropDownList ID="ddlRoleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoleType_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>许可：</td><td><asp:DropDownList ID="ddlPermision" runat="server"></asp:DropDownList>
            <asp:Button ID="btnRoleAppend" runat="server" Text="添加许可" OnClick="btnRoleAppend_Click" /></td></tr>
        <tr><td>角色许可：</td><td><asp:ListBox ID="lbRolePermission" runat="server" SelectionMode="Multiple" Rows="10" Width="200"></asp:ListBox>
            <asp:Button ID="btnRoleDel" runat="server" Text="删除许可" OnClick="btnRoleDel_Click" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnCancel" runat="server" Text="返 回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
