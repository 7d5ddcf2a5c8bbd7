<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReadEmail.aspx.cs" Inherits="Email_ReadEmail" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>阅读邮件</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="80" align="right">发件人：</td><td><asp:Label ID="lblSenderName" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">收件人：</td><td><asp:Label ID="lblReceiverStr" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">发送时间：</td><td><asp:Label ID="lblSendDate" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">主题：</td><td><asp:Label ID="lblSubject" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right">附件：</td><td><asp:Label ID="lblAttachFile" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff"><td align="right" valign="top">内容：</td><td height="200" valign="top"><asp:Label ID="lblBody" runat="server"></asp:Label></td></tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><a href="Compose.aspx?action=1&mailID=<%=mailID%>">回复</a>&nbsp;
                <a href="Compose.aspx?action=2&mailID=<%=mailID%>">转发</a>&nbsp;
                <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
                <asp:Button ID="btnDelComplete" runat="server" Text="彻底删除" OnClick="btnDelComplete_Click" OnClientClick="return confirm('确定要彻底删除该邮件吗？');" />
                <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
