<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceTypeSet.aspx.cs" Inherits="Resource_ResourceTypeSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源类别设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="Table2" runat="server" cellpadding="3">
        <tr><td>父类别：</td><td><asp:TextBox ID="txtParent" runat="server" MaxLength="30"></asp:TextBox>
            编号：<asp:TextBox ID="txtParentID" runat="server" Width="40" ReadOnly="true"></asp:TextBox>（选中一个类别后可为它添加子类别）</td></tr>
        <tr><td>子类别：</td><td><asp:TextBox ID="txtChild" runat="server" MaxLength="30"></asp:TextBox>
            <asp:Button ID="btnSubmint" runat="server" Text="保 存" OnClick="btnSubmint_Click" /></td></tr>
        <tr><td>改名为：</td><td><asp:TextBox ID="txtModify" runat="server" MaxLength="30"></asp:TextBox>
            <asp:Button ID="btnModify" runat="server" Text="修 改" OnClick="btnModify_Click" />
            <a href="ResourceTypeSet.aspx">清空选择</a></td></tr>
    </table>
    <table id="Table3" runat="server" width="100%" cellpadding="3">
        <tr>
            <td id="Td2" runat="server" valign="top" width="35%">
                <asp:TreeView ID="TreeView1" runat="server" ShowCheckBoxes="All" ShowLines="true"></asp:TreeView>
                <asp:Button ID="btnDelete" runat="server" Text="删除选中类别" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除选中的类别及其子类吗？');" />
            </td>
            <td id="Td3" runat="server" valign="top">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
                    <Columns>
                        <asp:BoundField DataField="ChildID" HeaderText="编号" />
                        <asp:BoundField DataField="ClassName" HeaderText="类别名称" />
                        <asp:TemplateField HeaderText="操作">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbEdit_Command">选择</asp:LinkButton>
                                <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除该类别吗？');">删除</asp:LinkButton>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
