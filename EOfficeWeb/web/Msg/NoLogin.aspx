<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_NoLogin.aspx.cs" Inherits="Msg_NoLogin" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>未登录人员</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        从 <asp:Label ID="lbBegin" runat="server"></asp:Label> 到 <asp:Label ID="lbEnd" runat="server"></asp:Label>
        未登录人员共 <asp:Label ID="lbCount" runat="server"></asp:Label> 人
        <a href="../Log.aspx">返回</a>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="NickName" HeaderText="用户名" />
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:BoundField DataField="Duty" HeaderText="职务" />
            <asp:BoundField DataField="Phone" HeaderText="电话" />
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
