<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SingnatureDocument.aspx.cs" Inherits="Document_DocumentSingnature" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文签收</title>
</head>
<body style="font-size:12px">
    <form id="SingnatureDocument" runat="server" enctype="multipart/form-data">
    <div>流程：<%= showName %></div>
    <asp:Table ID="ht" runat="server" Width="100%" BorderWidth="1"></asp:Table>
    <div align="center">
        <asp:Button ID="btnSinature" runat="server" Text="签署意见" OnClick="btnSinature_Click" />
        <asp:Button ID="cmdSend" runat="server" Text="转发" OnClick="cmdSend_Click" />
        <asp:Button ID="Button2" runat="server" Text="上传附件" OnClick="Button2_Click" />
        <asp:Button ID="cmdReturn" runat="server" Text="返回" OnClick="cmdReturn_Click" />
    </div>
    <table id="tab_Singnature" runat="server" width="100%">
        <tr><td align="right" width="100">签署意见：</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox>
            <asp:CheckBox ID="cbSel" runat="server" Text="结束此公文" /></td></tr>
        <tr><td align="right">个人签名：</td><td><asp:Label ID="Label1" runat="server"></asp:Label><asp:Image ID="Image1" runat="server" />
            <asp:CheckBox ID="cbSignature" runat="server" Text="使用签名" />
            <asp:Label ID="lbPwd" runat="server" Text="签名密码："></asp:Label><asp:TextBox ID="txtPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td colspan="2">
            <table id="tbSeal" runat="server" width="100%">
                <tr><td align="right" width="100">单位印章：</td><td><asp:DropDownList ID="ddlSealName" runat="server"></asp:DropDownList>
                    <asp:LinkButton ID="lbViewSeal" runat="server" OnCommand="lbViewSeal_Command">查看印章</asp:LinkButton>
                    <asp:CheckBox ID="cbSeal" runat="server" Text="使用印章" /></td></tr>
            </table></td></tr>
        <tr><td colspan="2" align="center"><asp:Button ID="btnSingnature" runat="server" Text="签收" OnClick="btnSingnature_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
