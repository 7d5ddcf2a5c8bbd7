<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalWaDetails.aspx.cs" Inherits="WorkAttendance_PersonalWaDetails" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>个人考勤明细</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <p>姓名：<asp:Label ID="lblName" runat="server"></asp:Label> &nbsp;<a href="SearchData.aspx">返回</a></p>
    <table cellspacing="1" cellpadding="3" border="1">
        <tr><th>应考勤(次)</th><th>实际考勤(次)</th><th>迟到(次)</th><th>早退(次)</th><th>请假(次)</th><th>旷工(次)</th></tr>
        <tr>
            <td><asp:Label ID="lblTotal" runat="server"></asp:Label> <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">查看</asp:LinkButton></td>
            <td><asp:Label ID="lblCurrent" runat="server"></asp:Label> <asp:LinkButton ID="lbCurrent" runat="server" OnClick="lbCurrent_Click">查看</asp:LinkButton></td>
            <td><asp:Label ID="lblLate" runat="server"></asp:Label> <asp:LinkButton ID="lblate" runat="server" OnClick="lblate_Click">查看</asp:LinkButton></td>
            <td><asp:Label ID="lblLeave" runat="server"></asp:Label> <asp:LinkButton ID="lbleave" runat="server" OnClick="lbleave_Click">查看</asp:LinkButton></td>
            <td><asp:Label ID="lblHoliday" runat="server"></asp:Label> <asp:LinkButton ID="lbholiday" runat="server" OnClick="lbholiday_Click">查看</asp:LinkButton></td>
            <td><asp:Label ID="lblAbsent" runat="server"></asp:Label> <asp:LinkButton ID="lbabsent" runat="server" OnClick="lbabsent_Click">查看</asp:LinkButton></td>
        </tr>
    </table>
    <table id="tabwa" runat="server" cellspacing="0" cellpadding="3" width="100%" border="1">
        <tr><td><asp:Label ID="lbltitle" runat="server"></asp:Label>明细</td></tr>
        <tr><td>
            <asp:DataGrid ID="dgWaDetails" runat="server" AutoGenerateColumns="False" Width="100%">
                <Columns>
                    <asp:BoundColumn DataField="WADate" HeaderText="日期"></asp:BoundColumn>
                    <asp:BoundColumn DataField="OnDutyTime" HeaderText="上班登记"></asp:BoundColumn>
                    <asp:BoundColumn DataField="OffDutyTime" HeaderText="下班登记"></asp:BoundColumn>
                    <asp:BoundColumn DataField="LateTime" HeaderText="迟到(分钟)"></asp:BoundColumn>
                    <asp:BoundColumn DataField="LeaveTime" HeaderText="早退(分钟)"></asp:BoundColumn>
                    <asp:BoundColumn DataField="cMemo" HeaderText="备注"></asp:BoundColumn>
                </Columns>
            </asp:DataGrid>
        </td></tr>
    </table>
    </form>
</body>
</html>
