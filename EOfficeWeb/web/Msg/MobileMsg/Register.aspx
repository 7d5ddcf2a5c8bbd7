<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_Register.aspx.cs" Inherits="Msg_MobileMsg_Register" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>短信平台注册</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff"><td width="100" align="right">序列号：</td><td><asp:TextBox ID="Snh" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">密码：</td><td><asp:TextBox ID="Pwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">省份：</td><td><asp:DropDownList ID="Province" runat="server" AutoPostBack="True" OnSelectedIndexChanged="Province_SelectedIndexChanged"></asp:DropDownList>
            城市：<asp:DropDownList ID="City" runat="server"></asp:DropDownList></td></tr>
        <tr bgcolor="#ffffff"><td align="right">行业：</td><td><asp:TextBox ID="trade" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">企业名称：</td><td><asp:TextBox ID="Entname" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">联系人：</td><td><asp:TextBox ID="Linkman" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">电话：</td><td><asp:TextBox ID="Phone" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">手机：</td><td><asp:TextBox ID="Mobile" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">电子邮件：</td><td><asp:TextBox ID="Email" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">传真：</td><td><asp:TextBox ID="Fax" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">地址：</td><td><asp:TextBox ID="Address" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td align="right">邮编：</td><td><asp:TextBox ID="PostCode" runat="server"></asp:TextBox></td></tr>
        <tr bgcolor="#ffffff"><td></td><td>
            <asp:Button ID="btnsubmint" runat="server" Text="注册" OnClick="btnsubmint_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="注销" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
