<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectReceiver1.aspx.cs" Inherits="Email_SelectReceiver1" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择人员</title>
    <script type="text/javascript">
        // 把选中的人员加到打开本页的写邮件（或群组成员）页面
        function AddSelected() {
            if (!window.opener) { window.close(); return; }
            var names = opener.document.getElementById('txtSendTo') || opener.document.getElementById('txtUserName');
            var ids = opener.document.getElementById('txtSendToUnits') || opener.document.getElementById('txtUserID');
            var list = document.getElementById('listAccount');
            for (var i = 0; i < list.options.length; i++) {
                var o = list.options[i];
                if (o.selected && (',' + ids.value).indexOf(',' + o.value + ',') < 0) {
                    names.value += o.text + ',';
                    ids.value += o.value + ',';
                }
            }
            window.close();
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td>单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
                <asp:Button ID="btnDept" runat="server" Text="按部门" OnClick="btnDept_Click" />
                <asp:Button ID="btnDuty" runat="server" Text="按职务" OnClick="btnDuty_Click" />
                <asp:Button ID="btnRole" runat="server" Text="按角色" OnClick="btnRole_Click" />
                <asp:Button ID="btnGroup" runat="server" Text="按群组" OnClick="btnGroup_Click" /></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td><asp:Label ID="lbDept" runat="server" Text="部门："></asp:Label><asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lbDuty" runat="server" Text="职务："></asp:Label><asp:DropDownList ID="ddlDuty" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDuty_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lbRole" runat="server" Text="角色："></asp:Label><asp:DropDownList ID="ddlRole" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRole_SelectedIndexChanged"></asp:DropDownList>
                <asp:Label ID="lbGroup" runat="server" Text="群组："></asp:Label><asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td><asp:ListBox ID="listAccount" runat="server" SelectionMode="Multiple" Rows="14" Width="260"></asp:ListBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td><input type="button" value="确定" onclick="AddSelected();" />
                <input type="button" value="关闭" onclick="window.close();" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
