<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Email_Default" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>内部邮件</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="0" cellpadding="0" width="100%" border="0">
        <tr>
            <td width="90" height="24" align="center" style="background:url(images/<%=img1%>)"><a href="Default.aspx?FolderType=1">收件箱</a></td>
            <td width="90" align="center" style="background:url(images/<%=img2%>)"><a href="Default.aspx?FolderType=2">发件箱</a></td>
            <td width="90" align="center" style="background:url(images/<%=img3%>)"><a href="Default.aspx?FolderType=3">已删除邮件</a></td>
            <td>&nbsp;<a href="Compose.aspx">写邮件</a>&nbsp;
                <asp:Button ID="btnSearch" runat="server" Text="邮件查询" OnClick="btnSearch_Click" />&nbsp;
                <asp:Literal ID="Literal1" runat="server"></asp:Literal></td>
        </tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有邮件">
        <Columns>
            <asp:TemplateField HeaderText="选择">
                <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="重要性">
                <ItemTemplate><%# RetStr(Eval("Importance").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="状态">
                <ItemTemplate><%# Convert.ToInt32(Eval("ReadFlag")) == 0 ? "<font color='red'>未读</font>" : "已读" %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Sender" HeaderText="发件人" />
            <asp:BoundField DataField="Receiver" HeaderText="收件人" />
            <asp:TemplateField HeaderText="主题">
                <ItemTemplate><a href='ReadEmail.aspx?mailid=<%# Eval("MailID") %>&folderType=<%# folderType %>'><%# Eval("Subject") %></a></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="SendDate" HeaderText="发送时间" />
            <asp:BoundField DataField="attnumber" HeaderText="附件数" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
    <asp:Button ID="Button2" runat="server" Text="取回" OnClick="Button2_Click" />
    <asp:Button ID="Button1" runat="server" Text="彻底删除" OnClick="Button1_Click1" OnClientClick="return confirm('确定要彻底删除选中的邮件吗？');" />
    </form>
</body>
</html>
