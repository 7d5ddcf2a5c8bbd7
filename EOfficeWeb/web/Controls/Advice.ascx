<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Advice.ascx.cs" Inherits="Controls_Advice" %>
<table width="100%" border="1" cellspacing="0" cellpadding="3" style="font-size:12px">
    <tr><td>办公室意见：</td><td><asp:TextBox ID="tbBgs" runat="server" TextMode="MultiLine" Rows="2" Columns="50" ReadOnly="true"></asp:TextBox></td>
        <td><asp:Label ID="lbBgs" runat="server"></asp:Label> <asp:Label ID="lbBgsDate" runat="server"></asp:Label></td></tr>
    <tr><td>领导批示：</td><td><asp:TextBox ID="tbLd" runat="server" TextMode="MultiLine" Rows="2" Columns="50" ReadOnly="true"></asp:TextBox></td>
        <td><asp:Label ID="lbLd" runat="server"></asp:Label> <asp:Label ID="lbLdDate" runat="server"></asp:Label></td></tr>
    <tr><td>承办单位意见：</td><td><asp:TextBox ID="tbDw" runat="server" TextMode="MultiLine" Rows="2" Columns="50" ReadOnly="true"></asp:TextBox></td>
        <td><asp:Label ID="lbDw" runat="server"></asp:Label> <asp:Label ID="lbDwDate" runat="server"></asp:Label></td></tr>
    <tr><td>办理结果：</td><td><asp:TextBox ID="tbJg" runat="server" TextMode="MultiLine" Rows="2" Columns="50" ReadOnly="true"></asp:TextBox></td>
        <td><asp:Label ID="lbJg" runat="server"></asp:Label> <asp:Label ID="lbJgDate" runat="server"></asp:Label></td></tr>
</table>
