<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowDay.aspx.cs" Inherits="WorkAttendance_ShowDay" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>工作日</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <p>单位：<asp:Label ID="lblUnits" runat="server"></asp:Label> &nbsp;<asp:Label ID="lblDate" runat="server"></asp:Label> &nbsp;<a href="javascript:history.back()">返回</a></p>
    <asp:GridView ID="gvDay" runat="server" AutoGenerateColumns="False" DataKeyNames="ID" CellPadding="3" EmptyDataText="该时间段没有设置工作日，每天都按工作日考勤">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:CheckBox ID="cbDay" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="DateTime" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd dddd}" HtmlEncode="false" />
            <asp:TemplateField HeaderText="状态">
                <ItemTemplate><%# Convert.ToInt32(Eval("Type")) == 0 ? "<font color='red'>休息日</font>" : "工作日" %></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p id="pSet" runat="server">
        <asp:Button ID="btnRest" runat="server" Text="设为休息日" CommandArgument="0" OnCommand="btnChange_Command" />
        <asp:Button ID="btnWork" runat="server" Text="设为工作日" CommandArgument="1" OnCommand="btnChange_Command" />
    </p>
    </form>
</body>
</html>
