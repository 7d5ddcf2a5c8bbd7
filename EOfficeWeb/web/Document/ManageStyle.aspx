<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManageStyle.aspx.cs" Inherits="Document_ManageStyle" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文模板管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%">
        <tr>
            <td>模板类别：<asp:DropDownList ID="ddlStyleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStyleType_SelectedIndexChanged"></asp:DropDownList>
                <asp:LinkButton ID="lbAll" runat="server" OnClick="lbAll_Click">全部模板</asp:LinkButton>
                <a href="DocumentStyleType.aspx">模板类别设置</a></td>
            <td align="right"><asp:Button ID="cmdNewStyle" runat="server" Text="新建模板" OnClick="cmdNewStyle_Click" /></td>
        </tr>
    </table>
    <asp:GridView ID="gvStyleList" runat="server" AutoGenerateColumns="false" Width="100%" OnSelectedIndexChanged="gvStyleList_SelectedIndexChanged" EmptyDataText="没有模板">
        <Columns>
            <asp:BoundField DataField="Style_Name" HeaderText="模板名称" />
            <asp:BoundField DataField="Style_Remark" HeaderText="模板说明" />
            <asp:TemplateField HeaderText="固定流程">
                <ItemTemplate><%# GetFlowName(Eval("FlowIDAttach").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="共享">
                <ItemTemplate><%# RetStr(Eval("IsShare").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此模板吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="修改">
                <ItemTemplate><asp:LinkButton ID="lbEdit" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbEdit_Command">修改</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="共享设置">
                <ItemTemplate><asp:LinkButton ID="lbShare" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbShare_Command">共享</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Units" HeaderText="单位" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
