<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentWatchUsers.aspx.cs" Inherits="Document_DocumentWatchUsers" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>监控我的人员</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="tabMes" runat="server"><tr><td>没有人员监控您的公文。</td></tr></table>
    <asp:GridView ID="gvUserMes" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="监控人" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
