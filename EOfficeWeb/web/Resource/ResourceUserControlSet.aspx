<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceUserControlSet.aspx.cs" Inherits="Resource_ResourceUserControlSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>设置资源管理人员</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellpadding="3">
        <tr><td>资源类别：</td><td><asp:TextBox ID="txtResourceName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>添加人员：</td><td>
            <input type="text" id="txtUserName" name="txtUserName" value="<%= txtUserNames %>" readonly="readonly" style="width:300px" />
            <input type="hidden" id="txtUserID" name="txtUserID" value="<%= txtUserIDs %>" />
            <input type="button" value="选择人员" onclick="window.open('SelectReceiver.aspx','select','width=500,height=200');" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmint" runat="server" Text="授 权" OnClick="btnSubmint_Click1" />
            <asp:Button ID="btnCancel" runat="server" Text="返 回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    <asp:GridView ID="gvUserMes" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="NickName" HeaderText="用户名" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定取消该人员的管理权吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
