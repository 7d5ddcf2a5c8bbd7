<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Log.aspx.cs" Inherits="Log" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>系统日志</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        单位：<asp:DropDownList ID="ddlUnits" runat="server" AppendDataBoundItems="true">
            <asp:ListItem>全部单位</asp:ListItem>
        </asp:DropDownList>
        姓名：<asp:TextBox ID="txtName" runat="server" Width="80"></asp:TextBox>
        日期：<cc1:InputCalendar ID="begindate" runat="server" /> 至 <cc1:InputCalendar ID="enddate" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="查 询" OnClick="btnSearch_Click" />
        <asp:Button ID="btnDel" runat="server" Text="删 除" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除该日期段的日志吗？');" />
        <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        <asp:Button ID="Button1" runat="server" Text="未登录人员" OnClick="Button1_Click" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="OperationList" HeaderText="操作" />
            <asp:BoundField DataField="inDate" HeaderText="时间" />
            <asp:BoundField DataField="IpAddress" HeaderText="IP地址" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
