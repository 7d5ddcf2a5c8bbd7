<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FpAdvice.ascx.cs" Inherits="Controls_FpAdvice" %>
<table width="100%" border="1" cellspacing="0" cellpadding="3" style="font-size:12px">
    <tr><td>发文字号：</td><td><asp:TextBox ID="tbFaWenZiHao" runat="server" ReadOnly="true"></asp:TextBox></td><td>标　题：</td><td><asp:TextBox ID="tbSubject" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>主题词：</td><td><asp:TextBox ID="tbZhuTiCi" runat="server" ReadOnly="true"></asp:TextBox></td><td>主送单位：</td><td><asp:TextBox ID="tbZsDanWei" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>抄送单位：</td><td><asp:TextBox ID="tbCsDanWei" runat="server" ReadOnly="true"></asp:TextBox></td><td>份　数：</td><td><asp:TextBox ID="tbYsFs" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>正　文：</td><td><asp:TextBox ID="tbZhenWen" runat="server" ReadOnly="true"></asp:TextBox></td><td>附　件：</td><td><asp:TextBox ID="tbFuJian" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
</table>
