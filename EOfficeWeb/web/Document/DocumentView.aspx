<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentView.aspx.cs" Inherits="Document_DocumentView" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>查看公文</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>流程：<%= showName %></div>
    <asp:Table ID="ht" runat="server" Width="100%" BorderWidth="1"></asp:Table>
    <table id="tbSignature" runat="server" width="100%">
        <tr><td><asp:Label ID="lbPrivateSeal" runat="server" Text="拟稿人签名："></asp:Label><asp:Image ID="Image1" runat="server" /></td>
            <td><asp:Label ID="lbPublic" runat="server" Text="单位印章："></asp:Label><asp:Image ID="Image2" runat="server" /></td></tr>
    </table>
    <table id="tabfinished" runat="server" width="100%">
        <tr><td>公文已由 <asp:Label ID="lblName" runat="server"></asp:Label> 在第<asp:Label ID="lblStep" runat="server"></asp:Label>步结束，
            日期：<asp:Label ID="lblDate" runat="server"></asp:Label>，意见：<asp:Label ID="lblMemo" runat="server"></asp:Label></td></tr>
    </table>
    <asp:Table ID="tbView" runat="server" Width="100%" BorderWidth="1"></asp:Table>
    <div align="center"><asp:Button ID="Button1" runat="server" Text="办理" OnClick="Button1_Click" />
        <input type="button" value="返回" onclick="history.back()" /></div>
    </form>
</body>
</html>
