<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlowEdit.aspx.cs" Inherits="Document_DocumentFlowEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>修改流程</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>流程名称：</td><td><asp:TextBox ID="txtFlowName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server" DataTextField="Units" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>流程类别：</td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td></tr>
        <tr><td>可查看人员：</td><td><asp:TextBox ID="txtUserName" runat="server" Width="300"></asp:TextBox>
            <a href="#" onclick="window.open('SelectReceiver.aspx?ids=txtUserID&amp;names=txtUserName','','width=500,height=200');return false;">选择</a>
            <asp:TextBox ID="txtUserID" runat="server" style="display:none"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnFlowUpdate" runat="server" Text="修改" OnClick="btnFlowUpdate_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
