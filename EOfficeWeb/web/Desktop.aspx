<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Desktop.aspx.cs" Inherits="Desktop" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>桌面</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%" cellpadding="4">
    <tr valign="top">
        <td width="50%"><b>公告</b>
            <asp:DataList ID="dlBulletin" runat="server" Width="100%">
                <ItemTemplate><a href="News/NewsDetails.aspx?articleid=<%# Eval("ArticleID") %>"><%# Eval("Title") %></a>
                    <%# RetStr(Eval("Importance").ToString()) %> (<%# Eval("InDate", "{0:yyyy-MM-dd}") %>)</ItemTemplate>
            </asp:DataList></td>
        <td width="50%"><b>新闻</b>
            <asp:DataList ID="dlNews" runat="server" Width="100%">
                <ItemTemplate><a href="News/NewsDetails.aspx?articleid=<%# Eval("ArticleID") %>"><%# Eval("Title") %></a>
                    <%# RetStr(Eval("Importance").ToString()) %> (<%# Eval("InDate", "{0:yyyy-MM-dd}") %>)</ItemTemplate>
            </asp:DataList></td>
    </tr>
    <tr valign="top">
        <td><b>未读邮件</b>
            <asp:DataList ID="dlMail" runat="server" Width="100%">
                <ItemTemplate><a href="Email/ReadEmail.aspx?mailid=<%# Eval("MailID") %>"><%# Eval("Subject") %></a>
                    <%# Eval("Sender") %> (<%# Eval("SendDate", "{0:yyyy-MM-dd}") %>)</ItemTemplate>
            </asp:DataList></td>
        <td><b>待办公文</b>
            <asp:DataList ID="dlMywork" runat="server" Width="100%">
                <ItemTemplate><a href="Document/DocumentSingnature.aspx?DocID=<%# Eval("Doc_ID") %>&amp;StyleId=<%# Eval("StyleID") %>&amp;StepID=<%# Eval("Step") %>"><%# Eval("title") %></a>
                    <%# Eval("SenderName") %> (<%# Eval("AddedDate") %>)</ItemTemplate>
            </asp:DataList></td>
    </tr>
    </table>
    </form>
</body>
</html>
