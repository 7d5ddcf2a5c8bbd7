<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewUser.aspx.cs" Inherits="Users_NewUser" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>新建用户</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>登录ID：</td><td><asp:TextBox ID="txtusername" runat="server" MaxLength="30"></asp:TextBox>（初始密码为aaaaaa）</td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="txtrealname" runat="server" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td>性别：</td><td><asp:DropDownList ID="ddlsex" runat="server">
            <asp:ListItem Value="男">男</asp:ListItem>
            <asp:ListItem Value="女">女</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr><td>出生日期：</td><td><cc1:InputCalendar ID="InputCalendar1" runat="server" /></td></tr>
        <tr><td>单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>部门：</td><td><asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td></tr>
        <tr><td>职务：</td><td><asp:DropDownList ID="ddlDuty" runat="server"></asp:DropDownList></td></tr>
        <tr><td>电子邮件：</td><td><asp:TextBox ID="txtemail" runat="server" MaxLength="255"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtphone" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>手机：</td><td><asp:TextBox ID="txtmobile" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnsubmint" runat="server" Text="注 册" OnClick="btnsubmint_click" />
            <asp:Button ID="Button1" runat="server" Text="用户管理" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
