<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RoleManage.aspx.cs" Inherits="Roles_RoleManage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>用户角色管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
        部门：<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList>
        <asp:DropDownList ID="ddlSel" runat="server">
            <asp:ListItem Value="all">全部用户</asp:ListItem>
            <asp:ListItem Value="norole">无角色用户</asp:ListItem>
            <asp:ListItem Value="role">有角色用户</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnSerch" runat="server" Text="查 询" OnClick="btnSerch_Click" />
    </div>
    <asp:GridView ID="GvUserRole" runat="server" AutoGenerateColumns="false" CellPadding="3">
        <Columns>
            <asp:TemplateField HeaderText="选择">
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="NickName" HeaderText="登录ID" />
            <asp:BoundField DataField="RealName" HeaderText="真实姓名" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:BoundField DataField="Description" HeaderText="角色" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <asp:Button ID="btnAddToRole" runat="server" Text="加入角色" OnClick="btnAddToRole_Click" />
    <asp:Button ID="Button1" runat="server" Text="移出角色" OnClick="Button1_Click" />
    </form>
</body>
</html>
