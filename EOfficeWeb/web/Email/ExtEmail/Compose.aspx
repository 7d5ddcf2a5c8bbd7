<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_ExtEmail_Compose.aspx.cs" Inherits="Email_ExtEmail_Compose" %>
<%@ Register TagPrefix="Upload" Namespace="Brettle.Web.NeatUpload" Assembly="Brettle.Web.NeatUpload" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>写外部邮件</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="80" align="right">发件邮箱：</td>
            <td><asp:DropDownList ID="ddlEmailList" runat="server"></asp:DropDownList></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">收件人：</td>
            <td><asp:TextBox ID="txtSendTo" runat="server" Width="60%" MaxLength="100"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">主题：</td>
            <td><asp:TextBox ID="txtSubject" runat="server" Width="60%" MaxLength="200"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">内容：</td>
            <td><asp:TextBox ID="txtBody" runat="server" TextMode="MultiLine" Rows="14" Width="90%"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">附件：</td>
            <td><Upload:InputFile ID="FileAttach" runat="server" />
                <asp:Button ID="btnUpload" runat="server" Text="上传附件" OnClick="btnUpload_Click" /><br />
                <asp:ListBox ID="listUp" runat="server" Rows="4" Width="300" SelectionMode="Multiple"></asp:ListBox>
                <asp:Button ID="btnDelAttFile" runat="server" Text="删除附件" OnClick="btnDelAttFile_Click" /></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnSendMail" runat="server" Text="发送" OnClick="btnSendMail_Click" />
                <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
