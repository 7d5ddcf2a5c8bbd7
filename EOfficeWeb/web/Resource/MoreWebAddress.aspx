<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MoreWebAddress.aspx.cs" Inherits="eoffice.Resource.Resource_MoreWebAddress" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>网址管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <a href="PersonalWeb.aspx">返回</a>
    <asp:DataList ID="dl" runat="server" Width="100%" CellPadding="3">
        <HeaderTemplate>
            <table width="100%"><tr><td width="30%">名称</td><td width="35%">网址</td><td width="10%">类型</td><td width="10%">共享</td><td>操作</td></tr></table>
        </HeaderTemplate>
        <ItemTemplate>
            <table width="100%"><tr>
                <td width="30%"><%# Eval("WebName") %></td>
                <td width="35%"><a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebAddress") %></a></td>
                <td width="10%"><%# Eval("sType") %></td>
                <td width="10%"><%# GetStr(Eval("isRelease").ToString()) %></td>
                <td>
                    <asp:LinkButton ID="rbshare" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="rbshare_Command">共享</asp:LinkButton>
                    <asp:LinkButton ID="lbdel" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbdel_Command" OnClientClick="return confirm('确定删除该网址吗？');">删除</asp:LinkButton>
                </td>
            </tr></table>
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
