<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_DefineStyle.aspx.cs" Inherits="Document_DefineStyle" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>定义模板字段</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="gvField" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="此模板还没有字段">
        <Columns>
            <asp:BoundField DataField="Position" HeaderText="顺序" />
            <asp:BoundField DataField="Field_Name" HeaderText="字段" />
            <asp:BoundField DataField="Field_Description" HeaderText="字段说明" />
            <asp:CheckBoxField DataField="Judged" HeaderText="必填" />
            <asp:CheckBoxField DataField="MultiLine" HeaderText="多行" />
            <asp:BoundField DataField="Height" HeaderText="高" />
            <asp:BoundField DataField="Width" HeaderText="宽" />
            <asp:BoundField DataField="Example" HeaderText="示例" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><a href='DefineStyle.aspx?StyleID=<%# Eval("Style_ID") %>&amp;DescriptionID=<%# Eval("Description_ID") %>'>修改</a>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Eval("Description_ID") %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此字段吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <table>
        <tr><td>字段：</td><td><asp:DropDownList ID="ddlFieldName" runat="server">
            <asp:ListItem>a</asp:ListItem><asp:ListItem>b</asp:ListItem><asp:ListItem>c</asp:ListItem><asp:ListItem>d</asp:ListItem>
            <asp:ListItem>e</asp:ListItem><asp:ListItem>f</asp:ListItem><asp:ListItem>g</asp:ListItem><asp:ListItem>h</asp:ListItem>
            <asp:ListItem>i</asp:ListItem><asp:ListItem>j</asp:ListItem><asp:ListItem>k</asp:ListItem><asp:ListItem>l</asp:ListItem>
            <asp:ListItem>m</asp:ListItem><asp:ListItem>n</asp:ListItem><asp:ListItem>o</asp:ListItem><asp:ListItem>p</asp:ListItem>
            <asp:ListItem>q</asp:ListItem><asp:ListItem>r</asp:ListItem><asp:ListItem>s</asp:ListItem><asp:ListItem>t</asp:ListItem>
            <asp:ListItem>u</asp:ListItem><asp:ListItem>v</asp:ListItem><asp:ListItem>w</asp:ListItem><asp:ListItem>x</asp:ListItem>
            <asp:ListItem>y</asp:ListItem><asp:ListItem>z</asp:ListItem>
            </asp:DropDownList>（第一个字段 a 为公文标题）</td></tr>
        <tr><td>字段说明：</td><td><asp:TextBox ID="txtFieldDescription" runat="server" MaxLength="100"></asp:TextBox>
            <asp:CheckBox ID="cbJudged" runat="server" Text="必填" /> <asp:CheckBox ID="cbMultiLine" runat="server" Text="多行" /></td></tr>
        <tr><td>高×宽：</td><td><asp:TextBox ID="txtHeight" runat="server" Text="20" Width="40"></asp:TextBox> ×
            <asp:TextBox ID="txtWidth" runat="server" Text="300" Width="40"></asp:TextBox> 顺序：<asp:TextBox ID="txtPosition" runat="server" Text="1" Width="40"></asp:TextBox></td></tr>
        <tr><td>示例：</td><td><asp:TextBox ID="txtExample" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="cmdSave" runat="server" Text="保存字段" OnClick="cmdSave_Click" />
            <a href="ManageStyle.aspx">完成</a></td></tr>
    </table>
    </form>
</body>
</html>
