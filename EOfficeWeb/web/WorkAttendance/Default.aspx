<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WorkAttendance_Default.aspx.cs" Inherits="WorkAttendance_Default" %>
<%@ Register TagPrefix="cc1" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>考勤登记</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="0" cellpadding="0" width="100%" border="0">
        <tr>
            <td width="90" height="24" align="center" style="background:url(images/<%=img1%>)"><a href="Default.aspx?FolderType=1">考勤登记</a></td>
            <td width="90" align="center" style="background:url(images/<%=img2%>)"><a href="Default.aspx?FolderType=2">请假申请</a></td>
            <td width="90" align="center" style="background:url(images/<%=img3%>)"><a href="Default.aspx?FolderType=3">未办理假单</a></td>
            <td width="90" align="center" style="background:url(images/<%=img4%>)"><a href="Default.aspx?FolderType=4">已办理假单</a></td>
            <td>&nbsp;</td>
        </tr>
    </table>
    <asp:Panel ID="pWa" runat="server">
        <p>当前时间：<asp:Label ID="lbl_Time" runat="server"></asp:Label><asp:Label ID="lbl_Hour" runat="server"></asp:Label>:<asp:Label ID="lbl_Minute" runat="server"></asp:Label>:<asp:Label ID="lbl_Second" runat="server"></asp:Label>
            &nbsp;上班提前 <asp:Label ID="lblOn" runat="server"></asp:Label> 分钟可登记，下班后 <asp:Label ID="lblOff" runat="server"></asp:Label> 分钟内可登记
            <asp:Label ID="lblDutyMessage" runat="server"></asp:Label>
            <asp:Label ID="lblMes" runat="server" ForeColor="Red"></asp:Label></p>
        <table id="tabOnDutyTwo" runat="server" cellspacing="1" cellpadding="3" width="100%" border="1">
            <tr><th>登记时段</th><th>规定时间</th><th>登记时间</th><th>备注</th><th>操作</th></tr>
            <tr>
                <td>上班登记</td>
                <td><asp:Label ID="lblOnAM" runat="server"></asp:Label></td>
                <td><asp:Label ID="lblOnRegisterAM" runat="server"></asp:Label></td>
                <td><asp:Label ID="lblMemoOnAM" runat="server"></asp:Label></td>
                <td><asp:LinkButton ID="lbOnAM" runat="server" OnClick="lbOnAM_Click"></asp:LinkButton></td>
            </tr>
            <tr>
                <td>下班登记</td>
                <td><asp:Label ID="lblOffPM" runat="server"></asp:Label></td>
                <td><asp:Label ID="lblOffRegisterPM" runat="server"></asp:Label></td>
                <td><asp:Label ID="lblMemoOffPM" runat="server"></asp:Label></td>
                <td><asp:LinkButton ID="lbOffPM" runat="server" OnClick="lbOffPM_Click"></asp:LinkButton></td>
            </tr>
        </table>
        <table id="tabOnDutyFour" runat="server" cellspacing="1" cellpadding="3" width="100%" border="1">
            <tr><th>登记时段</th><th>登记时间</th><th>操作</th></tr>
            <tr><td>上午上班</td><td><asp:Label ID="Label2" runat="server"></asp:Label></td><td><asp:HyperLink ID="HyperLink3" runat="server">登记</asp:HyperLink></td></tr>
            <tr><td>上午下班</td><td><asp:Label ID="Label1" runat="server"></asp:Label></td><td><asp:HyperLink ID="HyperLink4" runat="server">登记</asp:HyperLink></td></tr>
            <tr><td>下午上班</td><td><asp:Label ID="Label3" runat="server"></asp:Label></td><td><asp:HyperLink ID="HyperLink5" runat="server">登记</asp:HyperLink></td></tr>
            <tr><td>下午下班</td><td><asp:Label ID="Label4" runat="server"></asp:Label></td><td id="TD1" runat="server"><asp:HyperLink ID="HyperLink6" runat="server">登记</asp:HyperLink></td></tr>
        </table>
        <p>本月考勤统计：</p>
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
    </asp:Panel>
    <asp:Panel ID="pHoliday" runat="server">
        <table cellspacing="1" cellpadding="3" border="1">
            <tr><td>批假人员</td><td><asp:DropDownList ID="ddlName" runat="server"></asp:DropDownList></td></tr>
            <tr><td>假期类型</td><td><asp:DropDownList ID="ddlType" runat="server"></asp:DropDownList></td></tr>
            <tr><td>请假原因</td><td><asp:TextBox ID="tbReason" runat="server" Width="300px"></asp:TextBox></td></tr>
            <tr><td>开始日期</td><td><cc1:InputCalendar ID="tbBeginDate" runat="server" />
                <asp:RadioButton ID="rb1" runat="server" GroupName="begin" Text="全天" Checked="true" />
                <asp:RadioButton ID="rbm" runat="server" GroupName="begin" Text="下午" /></td></tr>
            <tr><td>结束日期</td><td><cc1:InputCalendar ID="tbEndDate" runat="server" />
                <asp:RadioButton ID="rb2" runat="server" GroupName="end" Text="全天" Checked="true" />
                <asp:RadioButton ID="rba" runat="server" GroupName="end" Text="上午" /></td></tr>
            <tr><td colspan="2"><asp:Button ID="btnQj" runat="server" Text="请假" OnClick="btnQj_Click" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pNoBl" runat="server">
        <asp:DataGrid ID="dgWANoBanLi" runat="server" AutoGenerateColumns="False" Width="100%"
            OnItemDataBound="dgWANoBanLi_ItemDataBound" OnItemCommand="dgWANoBanLi_ItemCommand">
            <Columns>
                <asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
                <asp:BoundColumn DataField="Type" HeaderText="假期类型"></asp:BoundColumn>
                <asp:BoundColumn DataField="Reason" HeaderText="请假原因"></asp:BoundColumn>
                <asp:BoundColumn DataField="BeginDate" HeaderText="开始日期"></asp:BoundColumn>
                <asp:BoundColumn DataField="EndDate" HeaderText="结束日期"></asp:BoundColumn>
                <asp:BoundColumn DataField="ReceiveName" HeaderText="批假人员"></asp:BoundColumn>
                <asp:BoundColumn DataField="SendDate" HeaderText="申请时间"></asp:BoundColumn>
                <asp:ButtonColumn Text="收回" CommandName="reback" HeaderText="操作"></asp:ButtonColumn>
            </Columns>
        </asp:DataGrid>
        <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pAreadyBl" runat="server">
        <asp:DataGrid ID="dgWAAreadyBanli" runat="server" AutoGenerateColumns="False" Width="100%">
            <Columns>
                <asp:BoundColumn DataField="ID" HeaderText="编号"></asp:BoundColumn>
                <asp:BoundColumn DataField="Type" HeaderText="假期类型"></asp:BoundColumn>
                <asp:BoundColumn DataField="Reason" HeaderText="请假原因"></asp:BoundColumn>
                <asp:BoundColumn DataField="BeginDate" HeaderText="开始日期"></asp:BoundColumn>
                <asp:BoundColumn DataField="EndDate" HeaderText="结束日期"></asp:BoundColumn>
                <asp:BoundColumn DataField="ReceiveName" HeaderText="批假人员"></asp:BoundColumn>
                <asp:BoundColumn DataField="AdviceContent" HeaderText="批示"></asp:BoundColumn>
                <asp:BoundColumn DataField="AdviceDate" HeaderText="批示时间"></asp:BoundColumn>
            </Columns>
        </asp:DataGrid>
        <uc:PageNavigation ID="PageNavigation2" runat="server" />
    </asp:Panel>
    </form>
</body>
</html>
