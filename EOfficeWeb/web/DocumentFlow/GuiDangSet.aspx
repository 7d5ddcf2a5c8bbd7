<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlow_GuiDangSet.aspx.cs" Inherits="DocumentFlow_GuiDangSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>归档设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td colspan="2" align="center">归档类别设置</td></tr>
        <tr><td>一级类别：</td><td><asp:TextBox ID="tbOne" runat="server"></asp:TextBox>
            <asp:DropDownList ID="ddlOne" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOne_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>二级类别：</td><td><asp:TextBox ID="tbTwo" runat="server"></asp:TextBox>
            <asp:DropDownList ID="ddlTwo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTwo_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>三级类别：</td><td><asp:TextBox ID="tbThree" runat="server"></asp:TextBox></td></tr>
        <tr><td colspan="2" align="center"><asp:Button ID="btnSet" runat="server" Text="设 置" OnClick="btnSet_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="ClassOne" HeaderText="一级类别" />
            <asp:BoundField DataField="ClassTwo" HeaderText="二级类别" />
            <asp:BoundField DataField="ClassThree" HeaderText="三级类别" />
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
