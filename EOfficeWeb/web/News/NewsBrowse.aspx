<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewsBrowse.aspx.cs" Inherits="News_NewsBrowse" %>
<%@ Register TagPrefix="atlas" Namespace="Microsoft.Web.UI" Assembly="Microsoft.Web.UI" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>浏览信息</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <atlas:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
    <div style="text-align:center;font-size:14px"><b><asp:Label ID="lblTitle" runat="server"></asp:Label></b></div>
    <atlas:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:DataList ID="dlNews" runat="server" Width="100%" Font-Size="12px">
                <HeaderTemplate>
                    <table width="100%" cellpadding="2" cellspacing="0" style="font-size:12px">
                        <tr style="background-color:#dde8f5"><td>标题</td><td width="60">发布人</td><td width="140">发布时间</td><td width="60">阅读次数</td><td width="40">附件</td></tr>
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
