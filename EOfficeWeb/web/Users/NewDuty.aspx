<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserMesDutyModify.aspx.cs" Inherits="Users_NewDuty" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>职务设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="tbSearch" runat="server">
        <tr><td>单位：<asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查 询" OnClick="btnSearch_Click" />
            <asp:Button ID="Button1" runat="server" Text="选择此单位" OnClick="Button1_Click" /></td></tr>
    </table>
    <table>
        <tr><td>单位名称：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>职务名称：</td><td><asp:TextBox ID="txtDept" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="添 加" OnClick="btnSubmint_Click" /></td></tr>
    </table>
    <asp:DataList ID="dlDept" runat="server" CellPadding="3">
        <HeaderTemplate>单位 / 职务</HeaderTemplate>
        <ItemTemplate>
            <%# Eval("Units") %> / <%# Eval("Duty") %>
            <asp:LinkButton ID="lbdel" runat="server" CommandArgument='<%# Eval("DutyID") %>' OnCommand="lbdel_Command" OnClientClick="return confirm('确定删除该职务吗？');">删除</asp:LinkButton>
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
