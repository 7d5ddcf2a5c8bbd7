<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewCommContacter.aspx.cs" Inherits="Resource_NewCommContacter" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>新建公共联系人</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellpadding="3">
        <tr><td width="100">姓　　名：</td><td><asp:TextBox ID="txtName" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">性　　别：</td><td><asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td width="100">职　　务：</td><td><asp:TextBox ID="txtDuty" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">单位名称：</td><td><asp:TextBox ID="txtDepName" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">单位地址：</td><td><asp:TextBox ID="txtDepAddress" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">单位邮编：</td><td><asp:TextBox ID="txtDepZip" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">单位电话：</td><td><asp:TextBox ID="txtDepPhone" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">单位传真：</td><td><asp:TextBox ID="txtDepFax" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">住宅地址：</td><td><asp:TextBox ID="txtFamilyAddress" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">住宅邮编：</td><td><asp:TextBox ID="txtFamilyZip" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">住宅电话：</td><td><asp:TextBox ID="txtFamilyPhone" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">手机号码：</td><td><asp:TextBox ID="txtMobilePhone" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">E-mail：</td><td><asp:TextBox ID="txtEmail" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">其　　他：</td><td><asp:TextBox ID="txtOthers" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td width="100">备　　注：</td><td><asp:TextBox ID="txtMemo" runat="server" Width="300" TextMode="MultiLine" Rows="3"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保 存" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="取 消" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
