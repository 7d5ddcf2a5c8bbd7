<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Details.aspx.cs" Inherits="Rss_Rss_Details" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>RSS阅读</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%"
        DataKeyNames="RssDetails_ID" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <HeaderTemplate><asp:CheckBox ID="cbAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="checkAll" /></HeaderTemplate>
                <ItemTemplate><asp:CheckBox ID="check" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="RssDetails_ID" HeaderText="编号" />
            <asp:TemplateField HeaderText="标题">
                <ItemTemplate><a href='<%# Eval("RssURL") %>' target="_blank" title='<%# Eval("Title") %>'><%# GetShortTitle(Eval("Title").ToString(), 40) %></a></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="PubDate" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" HtmlEncode="false" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("RssDetails_ID") %>' OnClick="LinkButton1_Click" OnClientClick="return confirm('确定删除该页面吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="Button1" runat="server" Text="删除所选" OnClick="Button1_Click" OnClientClick="return confirm('确定删除所选页面吗？');" />
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
