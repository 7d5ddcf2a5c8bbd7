<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddressListPersonal.aspx.cs" Inherits="Modules_Resource_AddressListPersonal" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>个人通讯录</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        姓名：<asp:TextBox ID="txtName" runat="server" Width="100"></asp:TextBox>
        单位：<asp:TextBox ID="txtDep" runat="server" Width="100"></asp:TextBox>
        <asp:Button ID="btnSearch" runat="server" Text="查 询" OnClick="btnSearch_Click" />
        <asp:Button ID="btnNew" runat="server" Text="新建联系人" OnClick="btnNew_Click" />
        <asp:Button ID="btnGroup" runat="server" Text="分组管理" OnClick="btnGroup_Click" />
    </div>
    <asp:DataList ID="dl" runat="server" Width="100%" CellPadding="3">
        <HeaderTemplate>
            <table width="100%"><tr><td width="12%">姓名</td><td width="6%">性别</td><td width="20%">单位</td><td width="12%">职务</td><td width="14%">手机</td><td width="14%">分组</td><td>操作</td></tr></table>
        </HeaderTemplate>
        <ItemTemplate>
            <table width="100%"><tr>
                <td width="12%"><%# Eval("Name") %></td>
                <td width="6%"><%# Eval("Sex") %></td>
                <td width="20%"><%# Eval("DepName") %></td>
                <td width="12%"><%# Eval("Duty") %></td>
                <td width="14%"><%# Eval("Mobilephone") %></td>
                <td width="14%"><%# Eval("BelongsType") %></td>
                <td>
                    <asp:LinkButton ID="lbDetails" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbDetails_Command">查看</asp:LinkButton>
                    <asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbEdit_Command">修改</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除该联系人吗？');">删除</asp:LinkButton>
                </td>
            </tr></table>
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
