<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadMail.aspx.cs" Inherits="Email_ExtEmail_ReadMail" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>阅读外部邮件</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="80" align="right">发件人：</td><td><asp:Label ID="lblSenderName" runat="server"></asp:Label> &lt;<asp:Label ID="lbSender" runat="server"></asp:Label>&gt;</td></tr>
        <tr bgcolor="#ffffff"><td align="right">收件人：</td><td><asp:Label ID="lblReceiverStr" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">发送时间：</td><td><asp:Label ID="lblSendDate" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">主题：</td><td><asp:Label ID="lblSubject" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">附件：</td><td><asp:Label ID="lblAttachFile" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right" valign="top">内容：</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="16" Width="90%"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><a href="Compose.aspx?action=1&mailID=<%=mailID%>">回复</a>&nbsp;
                <a href="Compose.aspx?action=2&mailID=<%=mailID%>">转发</a>&nbsp;
                <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
