<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_SelectReceiver.aspx.cs" Inherits="Msg_SelectReceiver" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择接收人</title>
    <script type="text/javascript">
        function GetText(url) {
            var x = new XMLHttpRequest();
            x.open('GET', url, false);
            x.send(null);
            return x.responseText;
        }
        function FillList(list, text, pairs) {
            list.options.length = 0;
            if (text == '') return;
            var items = text.split(',');
            for (var i = 0; i < items.length; i++) {
                var p = pairs ? items[i].split('|') : [items[i], items[i]];
                list.options.add(new Option(p[1], p[0]));
            }
        }
        function UnitsChanged() {
            var units = document.getElementById('ddlUnits').value;
            FillList(document.getElementById('listDept'), GetText('GetDDLTwoStr.aspx?ddlOneName=' + encodeURIComponent(units)), false);
            DeptChanged();
        }
        function DeptChanged() {
            var units = document.getElementById('ddlUnits').value;
            var dept = document.getElementById('listDept').value;
            FillList(document.getElementById('listAccount'), GetText('GetUserNameStr.aspx?ddlOneName=' + encodeURIComponent(units) + '&ddlTwoName=' + encodeURIComponent(dept)), true);
        }
        // 选中的人加入发送短信页面：姓名（"姓名,姓名,"）与编号（"编号,编号,"）
        function AddReceiver() {
            var list = document.getElementById('listAccount');
            var ids = opener.document.getElementById('txtSendToUnits');
            var names = opener.document.getElementById('txtSendTo');
            for (var i = 0; i < list.options.length; i++) {
                var o = list.options[i];
                if (o.selected && (',' + ids.value).indexOf(',' + o.value + ',') < 0) {
                    ids.value += o.value + ',';
                    names.value += o.text + ',';
                }
            }
            document.getElementById('lblReceiver').innerHTML = names.value;
        }
    </script>
</head>
<body onload="UnitsChanged();" style="font-size:12px">
    <form id="Receiver" runat="server">
    <div>
        单位：<asp:DropDownList ID="ddlUnits" runat="server" onchange="UnitsChanged();"></asp:DropDownList>
        部门：<select id="listDept" onchange="DeptChanged();"></select><br />
        <select id="listAccount" multiple="multiple" size="10" style="width:200px"></select><br />
        <input type="button" value="添加" onclick="AddReceiver();" />
        <input type="button" value="确定" onclick="window.close();" /><br />
        已选：<span id="lblReceiver"></span>
    </div>
    </form>
</body>
</html>
