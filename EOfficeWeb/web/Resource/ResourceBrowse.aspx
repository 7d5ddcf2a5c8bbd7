<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceBrowse.aspx.cs" Inherits="Resource_ResourceBrowse" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源浏览</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div style="text-align:center"><h3><%= title %></h3>发布人：<%= releasename %>　发布时间：<%= indate %></div>
    <div><%= content %></div>
    <asp:Table ID="tabAttFile" runat="server"></asp:Table>
    <asp:DataList ID="DataList1" runat="server" Width="100%" CellPadding="3">
        <ItemTemplate>
            <b><%# Eval("NickName") %></b>（<%# Eval("InDate") %>）：<br /><%# Eval("Content") %>
        </ItemTemplate>
    </asp:DataList>
    <table id="tabreplay" runat="server" cellpadding="3">
        <tr><td>回复：</td><td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Width="400"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmit" runat="server" Text="提 交" OnClick="btnSubmit_Click" /></td></tr>
    </table>
    <a href="javascript:history.back();">返回</a>
    </form>
</body>
</html>
