<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Compose.aspx.cs" Inherits="Email_Compose" %>
<%@ Register TagPrefix="Upload" Namespace="Brettle.Web.NeatUpload" Assembly="Brettle.Web.NeatUpload" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>写邮件</title>
    <script type="text/javascript">
        function SelectReceiver() {
            window.open('SelectReceiver1.aspx', 'SelectReceiver', 'width=620,height=460,resizable=yes,scrollbars=yes');
        }
        function ClearReceiver() {
            document.getElementById('txtSendTo').value = '';
            document.getElementById('txtSendToUnits').value = '';
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="80" align="right">收件人：</td>
            <td><input type="text" id="txtSendTo" name="txtSendTo" value="<%=SendToRealName%>" readonly="readonly" style="width:60%" />
                <input type="hidden" id="txtSendToUnits" name="txtSendToUnits" value="<%=SendToUnits%>" />
                <input type="button" value="选择收件人" onclick="SelectReceiver();" />
                <input type="button" value="清空" onclick="ClearReceiver();" /></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">主题：</td>
            <td><asp:TextBox ID="txtSubject" runat="server" Width="60%" MaxLength="200"></asp:TextBox>
                重要性：<asp:DropDownList ID="listImportance" runat="server">
                    <asp:ListItem Value="0">一般</asp:ListItem>
                    <asp:ListItem Value="1">重要</asp:ListItem>
                    <asp:ListItem Value="2">特别重要</asp:ListItem>
                </asp:DropDownList></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">内容：</td>
            <td><asp:TextBox ID="txtBody" runat="server" TextMode="MultiLine" Rows="14" Width="90%"></asp:TextBox></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">附件：</td>
            <td><Upload:InputFile ID="FileAttach" runat="server" />
                <asp:Button ID="btnUpload" runat="server" Text="上传附件" OnClick="btnUpload_Click" />
                <asp:DataList ID="dlAttFiles" runat="server" RepeatDirection="Horizontal">
                    <ItemTemplate>
                        <%# Eval("FileName") %><%# RetStr(Eval("FileSize").ToString()) %>
                        <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/delete.gif" AlternateText="删除" ToolTip="删除附件"
                            CommandArgument='<%# Eval("AutoID") %>' OnCommand="ImageButton1_Command" />
                    </ItemTemplate>
                </asp:DataList></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">提醒：</td>
            <td><asp:CheckBox ID="cbAlert" runat="server" Text="短消息提醒" />
                <asp:CheckBox ID="cbMobile" runat="server" /><asp:Label ID="lbMobile" runat="server" Text="手机短信提醒"></asp:Label></td>
        </tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnSendMail" runat="server" Text="发送" OnClick="btnSendMail_Click" />
                <asp:Button ID="btnAll" runat="server" Text="发送给全部人员" OnClick="btnAll_Click" />
                <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
