<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TreeNodeSet.aspx.cs" Inherits="Roles_TreeNodeSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>菜单权限设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td valign="top">
            单位：<asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList>
            <asp:GridView ID="gvRole" runat="server" AutoGenerateColumns="false" CellPadding="3" OnRowCommand="gvRole_RowCommand">
                <Columns>
                    <asp:BoundField DataField="Description" HeaderText="角色名称" />
                    <asp:ButtonField CommandName="SetRole" Text="设置菜单" />
                </Columns>
            </asp:GridView>
        </td><td valign="top">
            角色：<asp:Label ID="lblRoleName" runat="server"></asp:Label>
            <asp:TextBox ID="txtRoleID" runat="server" style="display:none"></asp:TextBox>
            <asp:Button ID="Button1" runat="server" Text="保 存" OnClick="Button1_Click" />
            <asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All" ShowLines="true"></asp:TreeView>
            <asp:Button ID="Button2" runat="server" Text="保 存" OnClick="Button2_Click" />
        </td></tr>
    </table>
    </form>
</body>
</html>
