<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentTansact.aspx.cs" Inherits="DocumentFlow_DocumentTansact" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>文件办理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td colspan="2" align="center"><asp:Label ID="lblTitle" runat="server"></asp:Label></td></tr>
        <tr><td>办理人：</td><td><asp:TextBox ID="tbName" runat="server"></asp:TextBox></td></tr>
        <tr><td><asp:Label ID="lblAdvice" runat="server"></asp:Label>：</td>
            <td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox></td></tr>
        <tr><td colspan="2" align="center"><asp:Button ID="Button1" runat="server" Text="确 定" OnClick="Button1_Click" />
            <input type="button" value="关 闭" onclick="window.close();" /></td></tr>
    </table>
    </form>
</body>
</html>
