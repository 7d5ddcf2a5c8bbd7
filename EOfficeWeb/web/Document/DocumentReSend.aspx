<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentReSend.aspx.cs" Inherits="Document_DocumentReSend" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>转发公文</title>
</head>
<body style="font-size:12px">
    <form id="Receiver" runat="server">
    <table width="100%">
        <tr><td align="right" width="100">公文标题：</td><td><asp:Label ID="lbTitle" runat="server"></asp:Label></td></tr>
        <tr><td align="right">单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
            部门：<asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td align="right">接收人员：</td><td>
            <table><tr>
                <td><asp:ListBox ID="listAccount" runat="server" Rows="10" Width="150" SelectionMode="Multiple"></asp:ListBox></td>
                <td><asp:Button ID="btnAllToR" runat="server" Text="&gt;&gt;" OnClick="btnAllToR_Click" /><br />
                    <asp:Button ID="btnToR" runat="server" Text="&gt;" OnClick="btnToR_Click" /><br />
                    <asp:Button ID="btnToL" runat="server" Text="&lt;" OnClick="btnToL_Click" /><br />
                    <asp:Button ID="btnAllToL" runat="server" Text="&lt;&lt;" OnClick="btnAllToL_Click" /></td>
                <td><asp:ListBox ID="listSendTo" runat="server" Rows="10" Width="150" SelectionMode="Multiple"></asp:ListBox></td>
            </tr></table></td></tr>
        <tr><td align="right">转发意见：</td><td><asp:TextBox ID="txtAdvice" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
        <tr><td align="right">办理时限：</td><td><cc1:InputCalendar ID="txtExpireDate" runat="server" /></td></tr>
        <tr><td align="right">提醒：</td><td><asp:CheckBox ID="cbAlert" runat="server" Text="发送消息提醒" Checked="true" />
            <asp:CheckBox ID="cbMobile" runat="server" Text="发送手机短信" /></td></tr>
        <tr><td align="right">个人签名：</td><td><asp:Label ID="Label1" runat="server"></asp:Label><asp:Image ID="Image1" runat="server" />
            <asp:CheckBox ID="cbSignature" runat="server" Text="使用签名" />
            <asp:Label ID="lbPwd" runat="server" Text="签名密码："></asp:Label><asp:TextBox ID="txtPrivatePwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <table id="tbSeal" runat="server" width="100%">
        <tr><td align="right" width="100">单位印章：</td><td><asp:DropDownList ID="ddlSealName" runat="server"></asp:DropDownList>
            <asp:LinkButton ID="lbViewSeal" runat="server" OnCommand="lbViewSeal_Command">查看印章</asp:LinkButton>
            <asp:CheckBox ID="cbSeal" runat="server" Text="使用印章" />
            <asp:Label ID="Label2" runat="server" Text="签章密码："></asp:Label><asp:TextBox ID="txtPublicPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <div align="center"><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></div>
    </form>
</body>
</html>
