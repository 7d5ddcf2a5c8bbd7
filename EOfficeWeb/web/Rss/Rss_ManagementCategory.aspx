<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Rss_ManagementCategory.aspx.cs" Inherits="Rss_Rss_ManagementCategory" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>RSS分类管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>编号：<asp:TextBox ID="TextBox2" runat="server" Width="40" ReadOnly="true"></asp:TextBox>
        RSS地址：<asp:TextBox ID="TextBox1" runat="server" Width="360" ReadOnly="true"></asp:TextBox>
        类别：<asp:DropDownList ID="ddlClassName" runat="server"></asp:DropDownList>
        <asp:Button ID="Button1" runat="server" Text="更 新" OnClick="Button1_Click1" />
        <asp:Button ID="Button2" runat="server" Text="重 置" OnClick="Button2_Click" /></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
        <Columns>
            <asp:BoundField DataField="RssID" HeaderText="编号" />
            <asp:BoundField DataField="RssURL" HeaderText="RSS地址" />
            <asp:BoundField DataField="Category" HeaderText="类别" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("RssID") %>' OnClick="LinkButton1_Click">选择</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
