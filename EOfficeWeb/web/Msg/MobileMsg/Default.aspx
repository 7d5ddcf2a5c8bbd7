<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_Default.aspx.cs" Inherits="Msg_MobileMsg_Default" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>发送手机短信</title>
    <script type="text/javascript">
        function SelectFromDw() {
            window.open('GetPhoneNumFromDw.aspx', 'GetPhoneNum', 'width=560,height=360,scrollbars=yes');
        }
        function SelectFromTxl() {
            window.open('GetPhoneNumFromTxl.aspx', 'GetPhoneNum', 'width=560,height=360,scrollbars=yes');
        }
        function GetLen() {
            document.getElementById('lblLen').innerHTML = document.getElementById('content').value.length.toString();
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table cellspacing="1" cellpadding="3" width="100%" border="0" bgcolor="#cccccc">
        <tr bgcolor="#ffffff">
            <td width="100" align="right">手机号码：</td>
            <td><input type="text" id="Text1" name="Text1" style="width:60%" />
                <input type="button" value="从单位选择" onclick="SelectFromDw();" />
                <input type="button" value="从通讯录选择" onclick="SelectFromTxl();" /><br />
                多个号码以英文逗号分隔</td>
        </tr>
        <tr bgcolor="#ffffff">
            <td align="right">短信内容：</td>
            <td><textarea id="content" name="content" rows="6" style="width:60%" onkeyup="GetLen();"></textarea><br />
                已输入 <span id="lblLen">0</span> 字</td>
        </tr>
        <tr bgcolor="#ffffff">
            <td></td>
            <td><asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
                <asp:Literal ID="Literal1" runat="server"></asp:Literal></td>
        </tr>
    </table>
    </form>
</body>
</html>
