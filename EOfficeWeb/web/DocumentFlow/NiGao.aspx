<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NiGao.aspx.cs" Inherits="DocumentFlow_NiGao" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>拟稿</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>拟稿：<asp:Button ID="btnWord" runat="server" Text="新建Word文稿" OnClick="btnWord_Click" />
        <asp:Button ID="btnExcel" runat="server" Text="新建Excel文稿" OnClick="btnExcel_Click" /></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Subject" HeaderText="主题" />
            <asp:BoundField DataField="Author" HeaderText="拟稿人" />
            <asp:BoundField DataField="DepName" HeaderText="单位" />
            <asp:BoundField DataField="FileDate" HeaderText="日期" />
            <asp:TemplateField HeaderText="编辑">
                <ItemTemplate><asp:LinkButton ID="lbView" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbView_Command">编辑</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="发送">
                <ItemTemplate><asp:LinkButton ID="lbReSend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbReSend_Command">发送</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
