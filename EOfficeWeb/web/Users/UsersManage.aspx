<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsersManage.aspx.cs" Inherits="Users_UsersManage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>用户管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        单位：<asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList>
        部门：<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList>
        <asp:Button ID="btnSerch" runat="server" Text="查 询" OnClick="btnSerch_Click" />
        <asp:Button ID="btnNewUser" runat="server" Text="新建用户" OnClick="btnNewUser_Click" />
        <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
    </div>
    <asp:DataList ID="dlDept" runat="server" CellPadding="3">
        <HeaderTemplate>登录ID | 真实姓名 | 性别 | 单位 | 部门 | 职务 | 状态</HeaderTemplate>
        <ItemTemplate>
            <%# Eval("NickName") %> | <%# Eval("RealName") %> | <%# ReturnSex(Eval("Sex").ToString()) %> |
            <%# Eval("Units") %> | <%# Eval("Dept") %> | <%# Eval("Duty") %> | <%# ReturnStr(Eval("Dismission").ToString()) %>
            <a href='UserMesCommModify.aspx?userid=<%# Eval("UserID") %>'>修改</a>
            <asp:LinkButton ID="lbdel" runat="server" CommandArgument='<%# Eval("UserID") %>' OnCommand="lbdel_Command" OnClientClick="return confirm('确定删除该用户吗？');">删除</asp:LinkButton>
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
