<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_MyWork.aspx.cs" Inherits="Document_MyWork" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>待办工作</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="gvMyWork" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有待办公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="公文类型" />
            <asp:BoundField DataField="WriterName" HeaderText="拟稿人" />
            <asp:BoundField DataField="SenderName" HeaderText="发送人" />
            <asp:BoundField DataField="AddedDate" HeaderText="起草日期" />
            <asp:TemplateField HeaderText="办理时限">
                <ItemTemplate><%# GetExprieStatus(Eval("DocExprieDate").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Status" HeaderText="状态" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbBanLi" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbBanLi_Command">办理</asp:LinkButton>
                    <asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">查看</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <table id="tbWA" runat="server" width="100%">
        <tr><td>待批请假</td></tr>
        <tr><td>
            <asp:DataGrid ID="dgWA" runat="server" AutoGenerateColumns="false" Width="100%" OnItemCommand="dgWA_ItemCommand" OnItemDataBound="dgWA_ItemDataBound">
                <Columns>
                    <asp:BoundColumn DataField="ID" HeaderText="编号" />
                    <asp:BoundColumn DataField="RealName" HeaderText="申请人" />
                    <asp:BoundColumn DataField="Type" HeaderText="类型" />
                    <asp:BoundColumn DataField="Reason" HeaderText="事由" />
                    <asp:BoundColumn DataField="BeginDate" HeaderText="开始日期" />
                    <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" />
                    <asp:ButtonColumn Text="同意" CommandName="agree" HeaderText="同意" />
                    <asp:ButtonColumn Text="不同意" CommandName="dissent" HeaderText="不同意" />
                </Columns>
            </asp:DataGrid>
            <uc:PageNavigation ID="PageNavigation2" runat="server" />
        </td></tr>
    </table>
    </form>
</body>
</html>
