<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MsgList.aspx.cs" Inherits="Msg_MsgList" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>短消息</title>
    <script type="text/javascript">
        function SelectReceiver() {
            window.open('SelectReceiver.aspx', 'SelectReceiver', 'width=560,height=320,scrollbars=yes');
        }
        function ClearReceiver() {
            document.getElementById('txtSendTo').value = '';
            document.getElementById('txtSendToUnits').value = '';
        }
        function SelectAll() {
            var boxes = document.getElementsByTagName('input');
            for (var i = 0; i < boxes.length; i++)
                if (boxes[i].type == 'checkbox') boxes[i].checked = !boxes[i].checked;
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="0" cellpadding="0" border="0">
        <tr>
            <td style="background-image:url(images/<%=img1%>);width:90px;height:22px;text-align:center"><a href="MsgList.aspx?FolderType=1">全部消息</a></td>
            <td style="background-image:url(images/<%=img2%>);width:90px;height:22px;text-align:center"><a href="MsgList.aspx?FolderType=2">已发送</a></td>
            <td style="background-image:url(images/<%=img3%>);width:90px;height:22px;text-align:center"><a href="MsgList.aspx?FolderType=3">发送短信</a></td>
            <td style="width:90px;height:22px;text-align:center"><a href="MsgDetails.aspx">未读消息</a></td>
        </tr>
    </table>
    <table id="navTab" runat="server" width="100%" cellspacing="0" cellpadding="0" border="0">
        <tr>
            <td>
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="100%" CellPadding="3">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="内容">
                            <ItemTemplate><%# Eval("MsgContent") %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="发送人">
                            <ItemTemplate><%# GetRealName((int)Eval("SenderID")) %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="接收人">
                            <ItemTemplate><%# GetRealName((int)Eval("ReceiverID")) %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="SendDate" HeaderText="发送时间" />
                        <asp:TemplateField HeaderText="状态">
                            <ItemTemplate><%# Eval("Status").ToString() == "1" ? "已读" : "未读" %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="删除">
                            <ItemTemplate><asp:LinkButton ID="lblDel" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lblDel_Command" OnClientClick="return confirm('确定删除吗？');">删除</asp:LinkButton></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="已阅">
                            <ItemTemplate><asp:LinkButton ID="lbKnow" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbKnow_Command">已阅</asp:LinkButton></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="回复">
                            <ItemTemplate><asp:LinkButton ID="lbRepaly" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbRepaly_Command">回复</asp:LinkButton></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <uc:PageNavigation ID="PageNavigation1" runat="server" />
            </td>
        </tr>
    </table>
    <input type="<%=visibleType%>" value="全选" onclick="SelectAll();" />
    <asp:Button ID="btnDelete" runat="server" Text="删除所选" OnClick="btnDelete_Click" OnClientClick="return confirm('确定删除所选消息吗？');" />
    <table id="msgSendTab" runat="server" cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="80" align="right">接收人：</td>
            <td><input type="text" id="txtSendTo" name="txtSendTo" value="<%=SendToRealName%>" readonly="readonly" style="width:60%" />
                <input type="hidden" id="txtSendToUnits" name="txtSendToUnits" value="<%=SendToUnits%>" />
                <input type="button" value="选择接收人" onclick="SelectReceiver();" />
                <input type="button" value="清空" onclick="ClearReceiver();" /></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">短信内容：</td>
            <td><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="8" Width="60%"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
