<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MyDocument.aspx.cs" Inherits="Document_MyDocument" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>我的公文</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    标题：<asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
    状态：<asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem>全部</asp:ListItem><asp:ListItem>未签</asp:ListItem><asp:ListItem>会签中</asp:ListItem><asp:ListItem>已办结</asp:ListItem>
    </asp:DropDownList>
    类型：<asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList>
    日期：<cc1:InputCalendar ID="beginDate" runat="server" /> 至 <cc1:InputCalendar ID="endDate" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
    <asp:GridView ID="gvMyDocument" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有公文">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="公文类型" />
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
    </form>
</body>
</html>
