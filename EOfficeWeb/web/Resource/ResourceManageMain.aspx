<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceManageMain.aspx.cs" Inherits="eoffice.Resource.Resource_ResourceManageMain" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>当前类别：<asp:Label ID="lbClass" runat="server"></asp:Label>
        关键字：<asp:TextBox ID="tbCondition" runat="server"></asp:TextBox>
        <asp:Button ID="Button1" runat="server" Text="检 索" OnClick="Button1_Click" /></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
        <Columns>
            <asp:HyperLinkField DataTextField="Title" HeaderText="标题" DataNavigateUrlFields="AutoID" DataNavigateUrlFormatString="ResourceBrowse.aspx?autoid={0}" />
            <asp:BoundField DataField="ReleaseName" HeaderText="发布人" />
            <asp:BoundField DataField="InDate" HeaderText="发布时间" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbEdit_Command">修改</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除该资源吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
