<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote.aspx.cs" Inherits="Vote_Vote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>投票</title>
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" border="1" cellpadding="3" cellspacing="0" align="center" style="font-size:12px">
        <tr><td bgcolor="#e8f4ff"><b>投票主题：<asp:Label ID="Theme_lb" runat="server"></asp:Label></b></td></tr>
        <tr>
            <td>
                <asp:RadioButtonList ID="RadioButtonList1" runat="server"></asp:RadioButtonList>
                <asp:CheckBoxList ID="CheckBoxList1" runat="server"></asp:CheckBoxList>
            </td>
        </tr>
        <tr>
            <td align="center">
                <asp:Button ID="Button1" runat="server" Text="投票" OnClick="Button1_Click" />
                <asp:Button ID="Button2" runat="server" Text="查看结果" OnClick="Button2_Click" />
                <a href="All_Vote.aspx">返回</a>
            </td>
        </tr>
    </table>
    </form>
</body>
</html>
