<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentDelegate.aspx.cs" Inherits="Document_DocumentDelegate" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文委托</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="Table7" runat="server">
        <tr><td>委托流程：</td><td><asp:DropDownList ID="ddlFlowName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFlowName_SelectedIndexChanged"></asp:DropDownList>
            <asp:CheckBox ID="cbFlow" runat="server" Text="委托全部流程" /></td></tr>
        <tr><td>委托给：</td><td><asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlUserName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserName_SelectedIndexChanged"></asp:DropDownList>
            <asp:TextBox ID="txtDelegate" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:TextBox ID="txtUserID" runat="server" style="display:none"></asp:TextBox></td></tr>
        <tr><td>有效期：</td><td><cc1:InputCalendar ID="beginDate" runat="server" /> 至 <cc1:InputCalendar ID="endDate" runat="server" />
            <asp:CheckBox ID="cbDate" runat="server" Text="长期" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSave" runat="server" Text="委托" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="取消" /></td></tr>
    </table>
    <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
        <asp:ListItem>我的委托状态</asp:ListItem>
        <asp:ListItem>委托给我的</asp:ListItem>
    </asp:DropDownList>
    <asp:GridView ID="gvMyDelegate" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有委托">
        <Columns>
            <asp:TemplateField HeaderText="流程"><ItemTemplate><%# GetFlowName(Eval("FlowID").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="委托给"><ItemTemplate><%# GetUserName(Eval("DelegateUserID").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="开始日期"><ItemTemplate><%# GetDateStyle(Eval("BeginDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="结束日期"><ItemTemplate><%# GetDateStyle(Eval("EndDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetStatusStyle(Eval("Status").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><asp:LinkButton ID="lbset" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbset_Command">设置状态</asp:LinkButton>
                    <asp:LinkButton ID="lbEdit" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbEdit_Command">修改</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此委托吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="gvDelegate" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有委托给我的流程">
        <Columns>
            <asp:TemplateField HeaderText="流程"><ItemTemplate><%# GetFlowName(Eval("FlowID").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="委托人"><ItemTemplate><%# GetUserName(Eval("ReceiverID").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="开始日期"><ItemTemplate><%# GetDateStyle(Eval("BeginDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="结束日期"><ItemTemplate><%# GetDateStyle(Eval("EndDate").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetStatusStyle(Eval("Status").ToString()) %></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
