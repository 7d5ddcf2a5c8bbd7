<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_DocumentSealSet.aspx.cs" Inherits="Document_DocumentSealSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>印章设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table>
        <tr><td>印章名称：</td><td><asp:TextBox ID="txtSealName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>印章图片：</td><td><input type="file" id="File1" runat="server" />（JPG、JPEG、BMP，不大于1M）</td></tr>
        <tr><td>使用人员：</td><td><input type="text" id="txtUserName" name="txtUserName" value="<%= txtUserNames %>" style="width:300px" />
            <a href="#" onclick="window.open('SelectReceiver.aspx?ids=txtUserID&amp;names=txtUserName','','width=500,height=200');return false;">选择</a>
            <input type="hidden" id="txtUserID" name="txtUserID" value="<%= txtUserIDs %>" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="添加印章" OnClick="btnSubmint_Click" />
            <asp:Button ID="btnUpdate" runat="server" Text="更新印章" OnClick="btnUpdate_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有印章">
        <Columns>
            <asp:BoundField DataField="SealName" HeaderText="印章名称" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:TemplateField HeaderText="使用人员">
                <ItemTemplate><asp:LinkButton ID="lbView" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbView_Command">查看</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="修改">
                <ItemTemplate><asp:LinkButton ID="lbEdit" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbEdit_Command">修改</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此印章吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
