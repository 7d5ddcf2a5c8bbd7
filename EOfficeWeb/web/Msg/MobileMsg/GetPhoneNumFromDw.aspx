<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_MobileMsg_GetPhoneNumFromDw.aspx.cs" Inherits="Msg_MobileMsg_GetPhoneNumFromDw" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>从单位选择手机号码</title>
    <script type="text/javascript">
        function MoveItem(from, to) {
            var f = document.getElementById(from), t = document.getElementById(to);
            for (var i = f.options.length - 1; i >= 0; i--) {
                if (f.options[i].selected) {
                    t.options.add(new Option(f.options[i].text, f.options[i].value));
                    f.remove(i);
                }
            }
        }
        // 右边列表中的号码加入发送页面的手机号码（"号码,号码,"）
        function AddNumbers() {
            var list = document.getElementById('ListBox2');
            var tele = opener.document.getElementById('Text1');
            for (var i = 0; i < list.options.length; i++) {
                var num = list.options[i].value;
                if (num != '' && (',' + tele.value).indexOf(',' + num + ',') < 0)
                    tele.value += num + ',';
            }
            window.close();
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
        部门：<asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
    </div>
    <table border="0">
        <tr>
            <td><asp:ListBox ID="ListBox1" runat="server" SelectionMode="Multiple" Rows="12" Width="200px"></asp:ListBox></td>
            <td><input type="button" value="&gt;&gt;" onclick="MoveItem('ListBox1','ListBox2');" /><br />
                <input type="button" value="&lt;&lt;" onclick="MoveItem('ListBox2','ListBox1');" /></td>
            <td><asp:ListBox ID="ListBox2" runat="server" SelectionMode="Multiple" Rows="12" Width="200px"></asp:ListBox></td>
        </tr>
    </table>
    <input type="button" value="确定" onclick="AddNumbers();" />
    <input type="button" value="关闭" onclick="window.close();" />
    </form>
</body>
</html>
