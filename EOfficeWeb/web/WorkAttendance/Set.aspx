<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Set.aspx.cs" Inherits="WorkAttendance_Set" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>考勤设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <p>单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
        <asp:Literal ID="Literal1" runat="server"></asp:Literal></p>
    <table cellspacing="1" cellpadding="3" border="1">
        <tr><th colspan="2">上下班时间</th></tr>
        <tr><td>上午上班时间</td><td><asp:TextBox ID="tbx_OnDutyTime" runat="server"></asp:TextBox></td></tr>
        <tr><td>上午下班时间</td><td><asp:TextBox ID="tbx_OffDutyTime" runat="server"></asp:TextBox></td></tr>
        <tr><td>下午上班时间</td><td><asp:TextBox ID="txtOnDuty" runat="server"></asp:TextBox></td></tr>
        <tr><td>下午下班时间</td><td><asp:TextBox ID="txtOffDuty" runat="server"></asp:TextBox></td></tr>
        <tr><td>上班登记范围(分钟)</td><td><asp:TextBox ID="txtOnDutyLimit" runat="server"></asp:TextBox></td></tr>
        <tr><td>下班登记范围(分钟)</td><td><asp:TextBox ID="txtOffDutyLimit" runat="server"></asp:TextBox></td></tr>
        <tr><td>每天四次登记</td><td><asp:CheckBox ID="cbWA" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="btn_SetTime" runat="server" Text="保存" OnClick="btn_SetTime_Click" /></td></tr>
    </table>
    <p>工作日：从 <asp:TextBox ID="txtbegintime" runat="server"></asp:TextBox> 到 <asp:TextBox ID="txtendtime" runat="server"></asp:TextBox>
        <asp:RadioButton ID="rbtnthismonth" runat="server" GroupName="month" Text="本月" AutoPostBack="true" OnCheckedChanged="rbtnthismonth_CheckedChanged" />
        <asp:RadioButton ID="rbbtnnextmonth" runat="server" GroupName="month" Text="下月" AutoPostBack="true" OnCheckedChanged="rbbtnnextmonth_CheckedChanged" />
        <input type="button" value="工作日设置" onclick="location.href='ShowDay.aspx?units='+encodeURIComponent(document.getElementById('ddlUnits').value)+'&begintime='+encodeURIComponent(document.getElementById('txtbegintime').value)+'&endtime='+encodeURIComponent(document.getElementById('txtendtime').value)" /></p>
    <table cellspacing="1" cellpadding="3" border="1">
        <tr><th>请假类型</th></tr>
        <tr><td>
            <asp:GridView ID="gvHoliday" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有请假类型">
                <Columns>
                    <asp:BoundField DataField="sType" HeaderText="请假类型" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate><asp:LinkButton ID="lbDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </td></tr>
        <tr><td><asp:TextBox ID="tbName" runat="server"></asp:TextBox>
            <asp:Button ID="btnAppend" runat="server" Text="添加" OnClick="btnAppend_Click" />
            <asp:Label ID="lbMes" runat="server" ForeColor="Red"></asp:Label></td></tr>
    </table>
    </form>
</body>
</html>
