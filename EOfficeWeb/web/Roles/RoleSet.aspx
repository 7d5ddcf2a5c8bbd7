<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoleSet.aspx.cs" Inherits="Roles_RoleSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>角色设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="tbSuper" runat="server">
        <tr><td>单位管理员可分配一级许可的单位：</td></tr>
        <tr><td>
            <asp:DataList ID="dlSuper" runat="server" CellPadding="3">
                <HeaderTemplate>单位 | 允许</HeaderTemplate>
                <ItemTemplate>
                    <%# Eval("Units") %> | <%# RetrunRet(Convert.ToBoolean(Eval("UnitsPower"))) %>
                    <asp:LinkButton ID="lbAppendXk" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbAppendXk_Command">更改</asp:LinkButton>
                </ItemTemplate>
            </asp:DataList>
        </td></tr>
    </table>
    <table id="tbRole" runat="server">
        <tr><td>单位：<asp:DropDownList ID="ddlRoleUnits" runat="server"></asp:DropDownList>
            角色名称：<asp:TextBox ID="txtRole" runat="server" MaxLength="50"></asp:TextBox>
            <asp:Button ID="btnAppendRole" runat="server" Text="添加角色" OnClick="btnAppendRole_Click" /></td></tr>
        <tr><td>
            <asp:DataList ID="dlRole" runat="server" CellPadding="3">
                <HeaderTemplate>角色名称</HeaderTemplate>
                <ItemTemplate>
                    <%# Eval("Description") %>
                    <asp:LinkButton ID="lbAppendXk" runat="server" CommandArgument='<%# Eval("RoleID") %>' OnCommand="lbAppendXk_Command1">设置许可</asp:LinkButton>
                    <asp:LinkButton ID="lbdel" runat="server" CommandArgument='<%# Eval("RoleID") %>' OnCommand="lbdel_Command" OnClientClick="return confirm('确定删除该角色吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:DataList>
        </td></tr>
    </table>
    </form>
</body>
</html>
