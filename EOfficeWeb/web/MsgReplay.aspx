<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MsgReplay.aspx.cs" Inherits="MsgReplay" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>回复消息</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="80" align="right">接收人：</td>
            <td><asp:TextBox ID="TextBox1" runat="server" ReadOnly="True" Width="350px"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">回复内容：</td>
            <td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Width="350px" Height="200px"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnSend" runat="server" Text="确定" OnClick="btnSend_Click" />
                <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
