<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentViewSet.aspx.cs" Inherits="Document_DocumentViewSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文监控设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    单位：<asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList>
    部门：<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList>
    <asp:Button ID="btnSerach" runat="server" Text="查找" OnClick="btnSerach_Click" />
    <asp:GridView ID="gvUserMes" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有人员">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:TemplateField HeaderText="监控">
                <ItemTemplate><%# GetStr(Eval("UserID").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="设置">
                <ItemTemplate><asp:LinkButton ID="lbUpdate" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbUpdate_Command">设置监控人员</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
