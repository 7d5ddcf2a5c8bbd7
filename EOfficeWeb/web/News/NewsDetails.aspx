<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewsDetails.aspx.cs" Inherits="News_NewsDetails" %>
<%@ Register TagPrefix="atlas" Namespace="Microsoft.Web.UI" Assembly="Microsoft.Web.UI" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>查看信息</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <atlas:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
    <table cellpadding="4" cellspacing="0" border="0" width="90%" align="center" style="font-size:12px">
        <tr><td align="center" style="font-size:16px"><b><%=title%></b></td></tr>
        <tr><td align="center">发布时间：<%=inDate%>　　阅读次数：<%=readedNum%></td></tr>
        <tr><td><hr /></td></tr>
        <tr><td><%=content%></td></tr>
    </table>
    <asp:Table ID="tabAttFile" runat="server" Width="90%" HorizontalAlign="Center" Font-Size="12px"></asp:Table>
    <table id="tabComment" runat="server" cellpadding="4" cellspacing="0" border="0" width="90%" align="center" style="font-size:12px">
        <tr><td><b>评论</b></td></tr>
        <tr>
            <td>
                <atlas:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <asp:DataList ID="DataList1" runat="server" Width="100%">
                            <ItemTemplate>
                                <div style="border-bottom:1px dotted #ccc;padding:3px">
                                    第<%# Eval("floor") %>楼　<b><%# Eval("ReleaseName") %></b>　<%# Eval("InDate") %><br />
                                    <%# Eval("Content") %>
                                </div>
                            </ItemTemplate>
                        </asp:DataList>
                    </ContentTemplate>
                </atlas:UpdatePanel>
            </td>
        </tr>
        <tr>
            <td>
                <atlas:UpdatePanel ID="UpdatePanel2" runat="server">
                    <ContentTemplate>
                        <table id="tabreplay" runat="server" cellpadding="2" cellspacing="0" border="0" style="font-size:12px">
                            <tr><td>发表评论：</td></tr>
                            <tr><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="5" Columns="70"></asp:TextBox></td></tr>
                            <tr><td><asp:Button ID="btnSubmit" runat="server" Text="提 交" OnClick="btnSubmit_Click" /></td></tr>
                        </table>
                    </ContentTemplate>
                </atlas:UpdatePanel>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
