<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectReceiver.aspx.cs" Inherits="Resource_SelectReceiver" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选人界面</title>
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
        // 选中的人加入打开本页的页面：编号（"编号,编号,"）与姓名
        function AddReceiver() {
            var list = document.getElementById('listAccount');
            if (list.selectedIndex < 0) return;
            var id = list.value, name = list.options[list.selectedIndex].text;
            var ids = opener.document.getElementById('txtSendToUnits') || opener.document.getElementById('txtUserID');
            var names = opener.document.getElementById('txtSendTo') || opener.document.getElementById('txtUserName');
            if ((',' + ids.value).indexOf(',' + id + ',') < 0) {
                ids.value += id + ',';
                names.value += name + ',';
            }
            document.getElementById('lblReceiver').innerHTML = names.value;
        }
    </script>
</head>
<body onload="UnitsChanged();" style="font-size:12px">
    <form id="Receiver" runat="server">
    <div>
        <asp:DropDownList ID="ddlUnits" runat="server" onchange="UnitsChanged();"></asp:DropDownList>
        <asp:DropDownList ID="listDept" runat="server" onchange="DeptChanged();"></asp:DropDownList>
        <asp:DropDownList ID="listAccount" runat="server"></asp:DropDownList>
        <input type="button" value="添加" onclick="AddReceiver();" />
        <input type="button" value="确定" onclick="window.close();" /><br />
        已选：<asp:Label ID="lblReceiver" runat="server"></asp:Label>
    </div>
    </form>
</body>
</html>
