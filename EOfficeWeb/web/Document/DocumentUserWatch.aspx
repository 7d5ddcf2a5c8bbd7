<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentUserWatch.aspx.cs" Inherits="Document_DocumentUserWatch" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>人员监控</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    被监控人员：<asp:DropDownList ID="ddlUserName" runat="server"></asp:DropDownList>
    <asp:DropDownList ID="ddlWatch" runat="server">
        <asp:ListItem>已结束的工作</asp:ListItem>
        <asp:ListItem>未结束的工作</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btnSearch" runat="server" Text="查看" OnClick="btnSearch_Click" />
    <table id="tabMes" runat="server"><tr><td>您还没有监控人员，请管理员在“公文监控设置”中设置。</td></tr></table>
    <asp:GridView ID="gvWatch" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="类型" />
            <asp:BoundField DataField="WriterName" HeaderText="起草人" />
            <asp:TemplateField HeaderText="流程"><ItemTemplate><%# GetFlowName(Eval("FlowIDAttach").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Step" HeaderText="步骤" />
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
