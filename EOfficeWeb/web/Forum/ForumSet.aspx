<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Forum_ForumSet.aspx.cs" Inherits="Forum_ForumSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>版块设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div style="text-align:center;font-size:14px"><b>版块设置</b></div>
    <table id="tbSearch" runat="server" cellpadding="3" cellspacing="0" border="0" style="font-size:12px">
        <tr>
            <td id="TD1" runat="server">大类：<asp:DropDownList ID="ddlBigClass" runat="server"></asp:DropDownList>
                <asp:Button ID="Button1" runat="server" Text="查 看" CausesValidation="false" /></td>
        </tr>
    </table>
    <asp:DataList ID="dlDept" runat="server" Width="100%" Font-Size="12px">
        <ItemTemplate><%# Container.DataItem %></ItemTemplate>
    </asp:DataList>
    <table id="Table2" runat="server" cellpadding="3" cellspacing="0" border="0" style="font-size:12px">
        <tr><td align="right">大类名称：</td><td><asp:TextBox ID="txtBigClass" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtBigClass" ErrorMessage="请输入大类名称" Display="Dynamic"></asp:RequiredFieldValidator></td></tr>
        <tr><td align="right">版块名称：</td><td><asp:TextBox ID="txtSmallClass" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtSmallClass" ErrorMessage="请输入版块名称" Display="Dynamic"></asp:RequiredFieldValidator></td></tr>
        <tr><td align="right" valign="top">版块简介：</td><td><asp:TextBox ID="txtIntroduce" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtIntroduce" ErrorMessage="请输入版块简介" Display="Dynamic"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="btnSubmint" runat="server" Text="提 交" OnClick="btnSubmint_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
