<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SearchData.aspx.cs" Inherits="WorkAttendance_SearchData" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>考勤统计</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <p>单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
        部门：<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></p>
    <p>日期：从 <asp:TextBox ID="txtbegintime" runat="server"></asp:TextBox> 到 <asp:TextBox ID="txtendtime" runat="server"></asp:TextBox>
        <asp:RadioButton ID="rbtnthismonth" runat="server" Text="本月" AutoPostBack="true" OnCheckedChanged="rbtnthismonth_CheckedChanged" />
        <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click1" /></p>
    <asp:Table ID="WaTable" runat="server" CellPadding="3" CellSpacing="1" BorderWidth="1" GridLines="Both" Width="100%"></asp:Table>
    </form>
</body>
</html>
