<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="News_SelectDepartment.aspx.cs" Inherits="News_SelectDepartment" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择发送范围</title>
    <script type="text/javascript">
        //把选中的单位加到发布页的发送范围里，每个单位后跟一个逗号
        function SelectOk()
        {
            var list = document.getElementById("listAccount");
            var sendTo = window.opener.document.getElementById("txtSendTo");
            var value = sendTo.value;
            for (var i = 0; i < list.options.length; i++)
            {
                var units = list.options[i].value;
                if (list.options[i].selected && ("," + value).indexOf("," + units + ",") < 0)
                    value += units + ",";
            }
            sendTo.value = value;
            window.close();
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        单位：<br />
        <asp:ListBox ID="listAccount" runat="server" Rows="12" Width="220px" SelectionMode="Multiple"></asp:ListBox><br />
        <input type="button" value="确 定" onclick="SelectOk();" />
        <input type="button" value="清 空" onclick="window.opener.document.getElementById('txtSendTo').value='';" />
        <input type="button" value="关 闭" onclick="window.close();" />
    </div>
    </form>
</body>
</html>
