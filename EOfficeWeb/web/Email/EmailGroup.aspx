<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailGroup.aspx.cs" Inherits="Email_EmailGroup" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>邮件群组</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td>单位：<asp:DropDownList ID="ddlUnitsName" runat="server"></asp:DropDownList>
                群组名称：<asp:TextBox ID="txtGroupName" runat="server" MaxLength="50"></asp:TextBox>
                <asp:Button ID="btnAppend" runat="server" Text="添加" OnClick="btnAppend_Click" />
                <asp:Button ID="btnModify" runat="server" Text="修改" OnClick="btnModify_Click" />
                <a href="EmailGroup.aspx">新建群组</a></td>
        </tr>
    </table>
    <asp:GridView ID="gvGroup" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有邮件群组">
        <Columns>
            <asp:BoundField DataField="GroupName" HeaderText="群组名称" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbEdit_Command">修改</asp:LinkButton>
                    <asp:LinkButton ID="lbAppend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbAppend_Command">群组成员</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定要删除该群组吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
