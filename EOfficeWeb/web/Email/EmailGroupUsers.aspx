<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailGroupUsers.aspx.cs" Inherits="Email_EmailGroupUsers" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>群组成员</title>
    <script type="text/javascript">
        function SelectReceiver() {
            window.open('SelectReceiver1.aspx', 'SelectReceiver', 'width=620,height=460,resizable=yes,scrollbars=yes');
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="80" align="right">群组名称：</td>
            <td><asp:TextBox ID="txtGroupName" runat="server" ReadOnly="true"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">添加成员：</td>
            <td><input type="text" id="txtUserName" name="txtUserName" value="<%=txtUserNames%>" readonly="readonly" style="width:60%" />
                <input type="hidden" id="txtUserID" name="txtUserID" value="<%=txtUserIDs%>" />
                <input type="button" value="选择人员" onclick="SelectReceiver();" />
                <asp:Button ID="btnSubmint" runat="server" Text="确定" OnClick="btnSubmint_Click1" />
                <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" /></td>
        </tr>
    </table>
    <asp:GridView ID="gvUserMes" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="该群组还没有成员">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定要删除该成员吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
