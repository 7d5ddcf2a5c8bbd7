<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentDelegateUpdate.aspx.cs" Inherits="Document_DocumentDelegateUpdate" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>修改委托</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table>
        <tr><td>委托流程：</td><td><asp:DropDownList ID="ddlFlowName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFlowName_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><td>委托给：</td><td><asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlUserName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserName_SelectedIndexChanged"></asp:DropDownList>
            <asp:TextBox ID="txtDelegate" runat="server" ReadOnly="true"></asp:TextBox>
            <asp:TextBox ID="txtUserID" runat="server" style="display:none"></asp:TextBox></td></tr>
        <tr><td>有效期：</td><td><cc1:InputCalendar ID="beginDate" runat="server" /> 至 <cc1:InputCalendar ID="endDate" runat="server" />
            <asp:CheckBox ID="cbDate" runat="server" Text="长期" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btnUPdate" runat="server" Text="修改" OnClick="btnUPdate_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="返回" OnClick="btnCancel_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
