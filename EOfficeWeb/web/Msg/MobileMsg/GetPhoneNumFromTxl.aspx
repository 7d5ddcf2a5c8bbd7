<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetPhoneNumFromTxl.aspx.cs" Inherits="Msg_MobileMsg_GetPhoneNumFromTxl" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>从通讯录选择手机号码</title>
    <script type="text/javascript">
        // 选中联系人的号码加入发送页面的手机号码（"号码,号码,"）
        function AddNumbers() {
            var list = document.getElementById('ListBox1');
            var tele = opener.document.getElementById('Text1');
            for (var i = 0; i < list.options.length; i++) {
                var num = list.options[i].value;
                if (list.options[i].selected && num != '' && (',' + tele.value).indexOf(',' + num + ',') < 0)
                    tele.value += num + ',';
            }
            window.close();
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    公共通讯录：<br />
    <asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" Rows="12" Width="260px"
        DataSourceID="dsContact" DataTextField="NameMobile" DataValueField="Mobilephone"></asp:ListBox>
    <asp:SqlDataSource ID="dsContact" runat="server" ProviderName="System.Data.SqlClient"
        ConnectionString="<%$ AppSettings:SQLConnString %>"
        SelectCommand="SELECT Name + '  ' + Mobilephone AS NameMobile, Mobilephone FROM EOffice_Contact WHERE IsRelease = 1 AND Mobilephone <> '' ORDER BY AutoID DESC"></asp:SqlDataSource><br />
    <input type="button" value="确定" onclick="AddNumbers();" />
    <input type="button" value="关闭" onclick="window.close();" />
    </form>
</body>
</html>
