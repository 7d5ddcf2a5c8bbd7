<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlowDescription.aspx.cs" Inherits="Document_DocumentFlowDescription" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文流程设置</title>
    <style type="text/css">
        .TopBorder { border-top:1px solid #999; background:#eee; padding:2px 10px; }
        .SelectedTopBorder { border-top:2px solid #36c; background:#fff; font-weight:bold; padding:2px 10px; }
    </style>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr>
            <td id="Cell1" runat="server" class="SelectedTopBorder"><asp:LinkButton ID="LBView1" runat="server" OnClick="LBView1_Click">流程列表</asp:LinkButton></td>
            <td id="Cell2" runat="server" class="TopBorder"><asp:LinkButton ID="LBView2" runat="server" OnClick="LBView2_Click">流程类别</asp:LinkButton></td>
            <td id="Cell3" runat="server" class="TopBorder"><asp:LinkButton ID="LBView3" runat="server" OnClick="LBView3_Click">添加流程</asp:LinkButton></td>
        </tr>
    </table>
    <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
        <asp:View ID="View1" runat="server">
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有流程">
                <Columns>
                    <asp:BoundField DataField="Title" HeaderText="流程名称" />
                    <asp:BoundField DataField="sType" HeaderText="流程类别" />
                    <asp:BoundField DataField="Units" HeaderText="单位" />
                    <asp:TemplateField HeaderText="步骤">
                        <ItemTemplate><asp:LinkButton ID="lbStep" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbStep_Command">步骤设置</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="修改">
                        <ItemTemplate><asp:LinkButton ID="lbEdit" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbEdit_Command">修改</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="删除">
                        <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除此流程吗？');">删除</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <uc:PageNavigation ID="PageNavigation2" runat="server" />
        </asp:View>
        <asp:View ID="View2" runat="server">
            单位：<asp:DropDownList ID="ddlRoleUnits" runat="server" DataTextField="Units"></asp:DropDownList>
            类别：<asp:TextBox ID="txtType" runat="server" MaxLength="50"></asp:TextBox>
            <asp:Button ID="btnAppendRole" runat="server" Text="添加类别" OnClick="btnAppendRole_Click" />
            <asp:DataList ID="dlType" runat="server" Width="400">
                <HeaderTemplate>流程类别</HeaderTemplate>
                <ItemTemplate><%# Eval("FlowType") %>
                    <asp:LinkButton ID="lbAppendXk" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbAppendXk_Command" OnClientClick="return confirm('确定删除此类别吗？');">删除</asp:LinkButton></ItemTemplate>
            </asp:DataList>
            <uc:PageNavigation ID="PageNavigation1" runat="server" />
        </asp:View>
        <asp:View ID="View3" runat="server">
            <table>
                <tr><td>流程名称：</td><td><asp:TextBox ID="txtFlowName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
                <tr><td>单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server" DataTextField="Units" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>流程类别：</td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td></tr>
                <tr><td>可查看人员：</td><td><asp:TextBox ID="txtUserName" runat="server" Width="300"></asp:TextBox>
                    <a href="#" onclick="window.open('SelectReceiver.aspx?ids=txtUserID&amp;names=txtUserName','','width=500,height=200');return false;">选择</a>
                    <asp:TextBox ID="txtUserID" runat="server" style="display:none"></asp:TextBox></td></tr>
                <tr><td colspan="2"><asp:Button ID="btnFlowAdd" runat="server" Text="添加流程" OnClick="btnFlowAdd_Click" /></td></tr>
            </table>
        </asp:View>
    </asp:MultiView>
    </form>
</body>
</html>
