<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupManage.aspx.cs" Inherits="Modules_Resource_GroupManage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>分组管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        分组名称：<asp:TextBox ID="txtGroupName" runat="server" MaxLength="30"></asp:TextBox>
        <asp:Button ID="btnSave" runat="server" Text="添 加" OnClick="btnSave_Click" />
        <a href="AddressListPersonal.aspx">返回通讯录</a>
    </div>
    <asp:DataList ID="DataList1" runat="server" CellPadding="3">
        <ItemTemplate>
            <%# Eval("ContactType") %>
            <asp:LinkButton ID="lbModify" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbModify_Command">改名</asp:LinkButton>
            <asp:LinkButton ID="btnDel" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="btnDel_Command" OnClientClick="return confirm('确定删除该分组吗？');">删除</asp:LinkButton>
        </ItemTemplate>
    </asp:DataList>
    </form>
</body>
</html>
