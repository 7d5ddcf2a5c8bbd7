<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DraftList.aspx.cs" Inherits="Document_DraftList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>草稿箱</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="gvDraftList" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="草稿箱为空">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="标题" />
            <asp:BoundField DataField="type" HeaderText="公文类型" />
            <asp:BoundField DataField="AddedDate" HeaderText="起草日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">编辑</asp:LinkButton>
                    <asp:LinkButton ID="leDe" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="leDe_Command" OnClientClick="return confirm('确定删除此草稿吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="pn" runat="server" />
    </form>
</body>
</html>
