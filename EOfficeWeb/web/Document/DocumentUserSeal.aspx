<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentUserSeal.aspx.cs" Inherits="Document_DocumentUserSeal" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>印章使用人员</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    印章：<asp:Label ID="Label1" runat="server"></asp:Label>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有使用人员">
        <Columns>
            <asp:TemplateField HeaderText="使用人员">
                <ItemTemplate><%# GetUserName(Eval("UserID").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此人员吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    部门：<asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
    人员：<asp:DropDownList ID="ddlUser" runat="server"></asp:DropDownList>
    <asp:Button ID="btnAppend" runat="server" Text="添加使用人员" OnClick="btnAppend_Click" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
    </form>
</body>
</html>
