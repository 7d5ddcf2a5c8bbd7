<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlow_DocumentFlowSend.aspx.cs" Inherits="DocumentFlow_DocumentFlowSend" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文发送</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td colspan="3">发送文件：<asp:Label ID="Label1" runat="server"></asp:Label></td></tr>
        <tr>
            <td>单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
                部门：<asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList><br />
                <asp:ListBox ID="listAccount" runat="server" SelectionMode="Multiple" Rows="12" Width="160"></asp:ListBox></td>
            <td align="center">
                <asp:Button ID="btnAllToR" runat="server" Text="全部 &gt;&gt;" OnClick="btnAllToR_Click" /><br />
                <asp:Button ID="btnToR" runat="server" Text="选择 &gt;" OnClick="btnToR_Click" /><br />
                <asp:Button ID="btnToL" runat="server" Text="&lt; 移除" OnClick="btnToL_Click" /><br />
                <asp:Button ID="btnAllToL" runat="server" Text="&lt;&lt; 全部" OnClick="btnAllToL_Click" /></td>
            <td>已选择的接收人：<br />
                <asp:ListBox ID="listSendTo" runat="server" SelectionMode="Multiple" Rows="12" Width="160"></asp:ListBox></td>
        </tr>
        <tr><td colspan="3" align="center">
            <asp:Button ID="btnSend" runat="server" Text="发 送" OnClick="btnSend_Click" />
            <asp:Button ID="Button2" runat="server" Text="返 回" OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
