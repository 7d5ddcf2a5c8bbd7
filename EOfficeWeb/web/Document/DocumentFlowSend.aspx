<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlowSend.aspx.cs" Inherits="Document_DocumentFlowSend" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>按流程发送公文</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%">
        <tr><td align="right" width="100">公文标题：</td><td><asp:Label ID="lbTitle" runat="server"></asp:Label></td></tr>
        <tr><td align="right">流程步骤：</td><td>第<asp:Label ID="lbStep" runat="server"></asp:Label>步</td></tr>
        <tr><td align="right">接收人员：</td><td>
            <table><tr>
                <td><asp:ListBox ID="listAccount" runat="server" Rows="10" Width="150" SelectionMode="Multiple"></asp:ListBox></td>
                <td><asp:Button ID="btnAllToR" runat="server" Text="&gt;&gt;" OnClick="btnAllToR_Click" /><br />
                    <asp:Button ID="btnToR" runat="server" Text="&gt;" OnClick="btnToR_Click" /><br />
                    <asp:Button ID="btnToL" runat="server" Text="&lt;" OnClick="btnToL_Click" /><br />
                    <asp:Button ID="btnAllToL" runat="server" Text="&lt;&lt;" OnClick="btnAllToL_Click" /></td>
                <td><asp:ListBox ID="listSendTo" runat="server" Rows="10" Width="150" SelectionMode="Multiple"></asp:ListBox></td>
            </tr></table></td></tr>
        <tr><td align="right">办理时限：</td><td><cc1:InputCalendar ID="txtExpireDate" runat="server" /></td></tr>
        <tr><td align="right">提醒：</td><td><asp:CheckBox ID="cbAlert" runat="server" Text="发送消息提醒" Checked="true" />
            <asp:CheckBox ID="cbMobile" runat="server" Text="发送手机短信" /></td></tr>
    </table>
    <div align="center"><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></div>
    </form>
</body>
</html>
