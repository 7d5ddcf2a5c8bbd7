<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_DocumentStyleType.aspx.cs" Inherits="Document_DocumentStyleType" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>模板类别设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>单位：</td><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>类别：</td><td><asp:TextBox ID="txtType" runat="server" MaxLength="50"></asp:TextBox>
            <asp:Button ID="btnSubmint" runat="server" Text="添加" OnClick="btnSubmint_Click" />
            <asp:Button ID="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" /></td></tr>
    </table>
    <asp:DataList ID="dlStyleType" runat="server" Width="400">
        <HeaderTemplate>模板类别</HeaderTemplate>
        <ItemTemplate>
            <%# Eval("StyleType") %>
            <asp:LinkButton ID="lbShowMes" runat="server" CommandArgument='<%# Eval("StyleTypeID") %>' OnCommand="lbShowMes_Command">修改</asp:LinkButton>
            <asp:LinkButton ID="lbdel" runat="server" CommandArgument='<%# Eval("StyleTypeID") %>' OnCommand="lbdel_Command" OnClientClick="return confirm('确定删除此类别吗？');">删除</asp:LinkButton>
        </ItemTemplate>
    </asp:DataList>
    <a href="ManageStyle.aspx">返回模板管理</a>
    </form>
</body>
</html>
