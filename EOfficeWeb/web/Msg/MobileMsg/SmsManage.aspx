<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_SmsManage.aspx.cs" Inherits="Msg_MobileMsg_SmsManage" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>手机短信管理</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="tabSearch" runat="server" cellspacing="1" cellpadding="3" border="0">
        <tr>
            <td>单位：<asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList>
                发送人：<asp:TextBox ID="txtName" runat="server"></asp:TextBox>
                <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></td>
        </tr>
    </table>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3">
        <Columns>
            <asp:TemplateField HeaderText="发送人">
                <ItemTemplate><%# ReturnRealName(Eval("SenderID").ToString()) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="ReceiverIDs" HeaderText="接收号码" />
            <asp:BoundField DataField="Content" HeaderText="短信内容" />
            <asp:BoundField DataField="indate" HeaderText="发送时间" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
