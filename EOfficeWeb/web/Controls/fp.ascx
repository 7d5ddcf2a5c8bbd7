<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="fp.ascx.cs" Inherits="Controls_fp" %>
<table width="100%" border="1" cellspacing="0" cellpadding="3" style="font-size:12px">
    <tr><td>拟稿人：</td><td><asp:TextBox ID="tbAuthor" runat="server" ReadOnly="true"></asp:TextBox></td><td>拟稿单位：</td><td><asp:TextBox ID="tbDeptName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>发文字号：</td><td><asp:TextBox ID="tbFaWenZiHao" runat="server" ReadOnly="true"></asp:TextBox></td><td>标　题：</td><td><asp:TextBox ID="tbSubject" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>拟稿日期：</td><td><asp:TextBox ID="tbFileDate" runat="server" ReadOnly="true"></asp:TextBox></td><td>主题词：</td><td><asp:TextBox ID="tbZhuTiCi" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>校对人：</td><td><asp:TextBox ID="tbJiaoDuiName" runat="server" ReadOnly="true"></asp:TextBox></td><td>校对日期：</td><td><asp:TextBox ID="tbJiaoDuiDate" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>校对意见：</td><td><asp:TextBox ID="tbJiaoDuiContent" runat="server" ReadOnly="true"></asp:TextBox></td><td>核稿人：</td><td><asp:TextBox ID="tbHeGaoName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>核稿日期：</td><td><asp:TextBox ID="tbHeGaoDate" runat="server" ReadOnly="true"></asp:TextBox></td><td>核稿意见：</td><td><asp:TextBox ID="tbHeGaoContent" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>审核人：</td><td><asp:TextBox ID="tbShenHeName" runat="server" ReadOnly="true"></asp:TextBox></td><td>审核日期：</td><td><asp:TextBox ID="tbShenHeDate" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>审核意见：</td><td><asp:TextBox ID="tbShenHeContent" runat="server" ReadOnly="true"></asp:TextBox></td><td>签发人：</td><td><asp:TextBox ID="tbQianFaName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>签发日期：</td><td><asp:TextBox ID="tbQianFaDate" runat="server" ReadOnly="true"></asp:TextBox></td><td>签发意见：</td><td><asp:TextBox ID="tbQianFaContent" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>主送单位：</td><td><asp:TextBox ID="tbZsDanWei" runat="server" ReadOnly="true"></asp:TextBox></td><td>抄送单位：</td><td><asp:TextBox ID="tbCsDanWei" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>份　数：</td><td><asp:TextBox ID="tbYsFs" runat="server" ReadOnly="true"></asp:TextBox></td><td>正　文：</td><td><asp:TextBox ID="tbZhenWen" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    <tr><td>附　件：</td><td><asp:TextBox ID="tbFuJian" runat="server" ReadOnly="true"></asp:TextBox></td><td>密　级：</td><td><asp:TextBox ID="tbFileMJ" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
</table>
