<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlowStepBrowse.aspx.cs" Inherits="Document_DocumentFlowStepBrowse" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>流程步骤</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    流程：<asp:Label ID="lbTitle" runat="server"></asp:Label>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Step" HeaderText="步骤" />
            <asp:BoundField DataField="Description" HeaderText="步骤名称" />
            <asp:TemplateField HeaderText="经办人">
                <ItemTemplate><%# retStr(Eval("ReceiverIDs").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="修改">
                <ItemTemplate><asp:LinkButton ID="lbEdit" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbEdit_Command">修改</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="插入">
                <ItemTemplate><asp:LinkButton ID="lbInsert" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbInsert_Command">在其后插入</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此步骤吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <% if (isvisible) { %><p>此流程还没有步骤。</p><% } %>
    <asp:Button ID="btnFlowStepSet" runat="server" Text="添加步骤" OnClick="btnFlowStepSet_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" />
    <input type="button" style="visibility:<%= isVisible %>" value="关闭" onclick="window.close();" />
    </form>
</body>
</html>
