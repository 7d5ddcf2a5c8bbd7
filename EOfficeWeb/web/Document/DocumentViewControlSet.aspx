<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentViewControlSet.aspx.cs" Inherits="Document_DocumentViewControlSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>设置监控人员</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="Table2" runat="server">
        <tr><td>监控人：</td><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>被监控人员：</td><td><input type="text" id="txtUserName" name="txtUserName" value="<%= txtUserNames %>" style="width:300px" />
            <a href="#" onclick="window.open('SelectReceiver.aspx?ids=txtUserID&amp;names=txtUserName','','width=500,height=200');return false;">选择</a>
            <input type="hidden" id="txtUserID" name="txtUserID" value="<%= txtUserIDs %>" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="添加" OnClick="btnSubmint_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    <asp:GridView ID="gvUserMes" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有被监控人员">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="被监控人员" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
