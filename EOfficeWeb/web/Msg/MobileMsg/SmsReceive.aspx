<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_SmsReceive.aspx.cs" Inherits="Msg_MobileMsg_SmsReceive" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>接收手机短信</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:Button ID="Button1" runat="server" Text="接收短信" OnClick="Button1_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="SenderNum" HeaderText="发送号码" />
            <asp:BoundField DataField="Content" HeaderText="短信内容" />
            <asp:BoundField DataField="ReplayDate" HeaderText="接收时间" />
            <asp:BoundField DataField="ServiceNum" HeaderText="特服号" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
