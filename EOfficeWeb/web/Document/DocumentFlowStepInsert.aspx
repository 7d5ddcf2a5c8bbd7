<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlowStepInsert.aspx.cs" Inherits="Document_DocumentFlowStepInsert" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>插入步骤</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    流程：<asp:Label ID="lbTitle" runat="server"></asp:Label>
    <table>
        <tr><td>步骤：</td><td><asp:TextBox ID="txtStep" runat="server" ReadOnly="true" Width="40"></asp:TextBox></td></tr>
        <tr><td>步骤名称：</td><td><asp:TextBox ID="txtStepName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>经办人：</td><td><asp:TextBox ID="txtUserName" runat="server" Width="300"></asp:TextBox>
            <a href="#" onclick="window.open('SelectReceiver.aspx?ids=txtUserID&amp;names=txtUserName','','width=500,height=200');return false;">选择</a>
            <asp:TextBox ID="txtUserID" runat="server" style="display:none"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnFlowStepSet" runat="server" Text="插入" OnClick="btnFlowStepSet_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    <asp:TextBox ID="txtDescriptionId" runat="server" style="display:none"></asp:TextBox>
    </form>
</body>
</html>
