<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailListExt.aspx.cs" Inherits="Email_ExtEmail_EmailListExt" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>外部邮箱设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="gvEmailList" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有设置外部邮箱">
        <Columns>
            <asp:BoundField DataField="EmailName" HeaderText="邮箱地址" />
            <asp:BoundField DataField="PopServer" HeaderText="接收服务器(POP3)" />
            <asp:BoundField DataField="PopPort" HeaderText="端口" />
            <asp:BoundField DataField="SmtpServer" HeaderText="发送服务器(SMTP)" />
            <asp:BoundField DataField="SmtpPort" HeaderText="端口" />
            <asp:BoundField DataField="Sender" HeaderText="发件人" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbLogin" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbLogin_Command1">登录</asp:LinkButton>
                    <asp:LinkButton ID="lbEdit" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbEdit_Command">修改</asp:LinkButton>
                    <asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Eval("AutoID") %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定要删除该邮箱吗？');">删除</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="Button1" runat="server" Text="新建邮箱" OnClick="Button1_Click" />
    <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
    </form>
</body>
</html>
