<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_DocumentMyDelegate.aspx.cs" Inherits="Document_DocumentMyDelegate" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>我的委托公文</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:DropDownList ID="ddlDelegate" runat="server" AutoPostBack="true">
        <asp:ListItem>未办理的委托</asp:ListItem>
        <asp:ListItem>已办理的委托</asp:ListItem>
    </asp:DropDownList>
    <asp:GridView ID="gvMyDelegate" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有委托给我的公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="类型" />
            <asp:BoundField DataField="WriterName" HeaderText="起草人" />
            <asp:TemplateField HeaderText="流程"><ItemTemplate><%# GetFlowName(Eval("FlowIDAttach").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="委托人"><ItemTemplate><%# GetDelegateUserName(Eval("FlowIDAttach").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="截止日期"><ItemTemplate><%# GetExprieStatus(Eval("DocExprieDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">查看</asp:LinkButton>
                    <asp:LinkButton ID="lbBanLi" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbBanLi_Command">办理</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
