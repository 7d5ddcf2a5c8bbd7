<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FinishedWork.aspx.cs" Inherits="Document_FinishedWork" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>已办工作</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    标题：<asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
    状态：<asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem>全部</asp:ListItem><asp:ListItem>会签中</asp:ListItem><asp:ListItem>已办结</asp:ListItem>
    </asp:DropDownList>
    日期：<cc1:InputCalendar ID="InputCalendar1" runat="server" /> 至 <cc1:InputCalendar ID="InputCalendar2" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
    <asp:GridView ID="gvFinishedWork" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有已办公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="公文类型" />
            <asp:BoundField DataField="WriterName" HeaderText="拟稿人" />
            <asp:BoundField DataField="SenderName" HeaderText="发送人" />
            <asp:BoundField DataField="AddedDate" HeaderText="起草日期" />
            <asp:BoundField DataField="Status" HeaderText="状态" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">查看</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <table id="tbWA" runat="server" width="100%">
        <tr><td>已批请假</td></tr>
        <tr><td>
            <asp:DataGrid ID="dgWA" runat="server" AutoGenerateColumns="false" Width="100%">
                <Columns>
                    <asp:BoundColumn DataField="RealName" HeaderText="申请人" />
                    <asp:BoundColumn DataField="Type" HeaderText="类型" />
                    <asp:BoundColumn DataField="Reason" HeaderText="事由" />
                    <asp:BoundColumn DataField="BeginDate" HeaderText="开始日期" />
                    <asp:BoundColumn DataField="EndDate" HeaderText="结束日期" />
                    <asp:BoundColumn DataField="AdviceContent" HeaderText="批示" />
                    <asp:BoundColumn DataField="AdviceDate" HeaderText="批示日期" />
                </Columns>
            </asp:DataGrid>
            <uc:PageNavigation ID="PageNavigation2" runat="server" />
        </td></tr>
    </table>
    </form>
</body>
</html>
