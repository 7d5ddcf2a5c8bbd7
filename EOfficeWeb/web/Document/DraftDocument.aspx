<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DraftDocument.aspx.cs" Inherits="Document_DraftDocument" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>拟稿</title>
</head>
<body style="font-size:12px">
    <form id="insertDocument" runat="server" enctype="multipart/form-data">
    <asp:Table ID="ht" runat="server" Width="100%" BorderWidth="1"></asp:Table>
    <table width="100%">
        <tr><td align="right">个人签名：</td><td><asp:Label ID="Label1" runat="server"></asp:Label><asp:Image ID="Image1" runat="server" />
            <asp:CheckBox ID="cbSignature" runat="server" Text="使用签名" />
            <asp:Label ID="lbPwd" runat="server" Text="签名密码："></asp:Label><asp:TextBox ID="txtPrivatePwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <table id="tbSeal" runat="server" width="100%">
        <tr><td align="right">单位印章：</td><td><asp:DropDownList ID="ddlSealName" runat="server"></asp:DropDownList>
            <asp:LinkButton ID="lbViewSeal" runat="server" OnCommand="lbViewSeal_Command" CausesValidation="false">查看印章</asp:LinkButton>
            <asp:CheckBox ID="cbSeal" runat="server" Text="使用印章" />
            签章密码：<asp:TextBox ID="txtPublicPwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <div align="center">
        <asp:Button ID="cmdSave" runat="server" Text="保存草稿" OnClick="cmdSave_Click" />
        <asp:Button ID="cmdSend" runat="server" Text="发送" OnClick="cmdSend_Click" CausesValidation="false" />
        <asp:Button ID="cmdDelete" runat="server" Text="删除草稿" OnClick="cmdDelete_Click" CausesValidation="false" OnClientClick="return confirm('确定删除此草稿吗？');" />
        <asp:Button ID="btnDelAttach" runat="server" Text="删除附件" OnClick="btnDelAttach_Click" CausesValidation="false" />
        <asp:Button ID="cmdReturn" runat="server" Text="返回" OnClick="cmdReturn_Click" CausesValidation="false" />
    </div>
    </form>
</body>
</html>
