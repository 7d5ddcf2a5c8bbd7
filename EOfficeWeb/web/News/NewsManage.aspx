<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewsManage.aspx.cs" Inherits="News_NewsManage" %>
<%@ Register TagPrefix="atlas" Namespace="Microsoft.Web.UI" Assembly="Microsoft.Web.UI" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>信息管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <atlas:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
    <atlas:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            类型：<asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged">
                <asp:ListItem Value="新闻">新闻</asp:ListItem>
                <asp:ListItem Value="公告">公告</asp:ListItem>
            </asp:DropDownList>
            <asp:DataList ID="dlNews" runat="server" Width="100%" Font-Size="12px">
                <HeaderTemplate>
                    <table width="100%" cellpadding="2" cellspacing="0" style="font-size:12px">
                        <tr style="background-color:#dde8f5"><td>标题</td><td width="60">发布人</td><td width="140">发布时间</td><td width="60">阅读次数</td><td width="40">附件</td><td width="80">操作</td></tr>
                    </table>
                </HeaderTemplate>
                <ItemTemplate>
                    <table width="100%" cellpadding="2" cellspacing="0" style="font-size:12px">
                        <tr>
                            <td><a href="NewsDetails.aspx?articleid=<%# Eval("ArticleID") %>" target="_blank"><%# Eval("Title") %></a> <%# RetStr(Eval("Importance").ToString()) %></td>
                            <td width="60"><%# Eval("RealName") %></td>
                            <td width="140"><%# Eval("InDate") %></td>
                            <td width="60"><%# Eval("ReadedNum") %></td>
                            <td width="40"><%# Eval("attnumber") %></td>
                            <td width="80"><asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Eval("ArticleID") %>' OnCommand="lbEdit_Command">编辑</asp:LinkButton>
                                <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Eval("ArticleID") %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></td>
                        </tr>
                    </table>
                </ItemTemplate>
            </asp:DataList>
            <uc:PageNavigation ID="PageNavigation1" runat="server" />
        </ContentTemplate>
    </atlas:UpdatePanel>
    </form>
</body>
</html>
