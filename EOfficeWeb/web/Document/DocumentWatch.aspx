<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentWatch.aspx.cs" Inherits="Document_DocumentWatch" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>流程关注</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:DropDownList ID="ddlWatch" runat="server" AutoPostBack="true">
        <asp:ListItem>未结束的工作</asp:ListItem>
        <asp:ListItem>已结束的工作</asp:ListItem>
    </asp:DropDownList>
    <asp:GridView ID="gvWatch" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有关注的公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="类型" />
            <asp:BoundField DataField="WriterName" HeaderText="起草人" />
            <asp:TemplateField HeaderText="流程"><ItemTemplate><%# GetFlowName(Eval("FlowIDAttach").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Step" HeaderText="步骤" />
            <asp:BoundField DataField="Status" HeaderText="状态" />
            <asp:TemplateField HeaderText="截止日期"><ItemTemplate><%# GetExprieStatus(Eval("DocExprieDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="查看">
                <ItemTemplate><asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">查看</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
