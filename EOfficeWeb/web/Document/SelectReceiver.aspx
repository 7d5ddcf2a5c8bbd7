<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_SelectReceiver.aspx.cs" Inherits="Document_SelectReceiver" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选人界面</title>
    <script type="text/javascript">
        // 单位 -> 部门 (GetDDLTwoStr.aspx) -> 人员 (GetUserNameStr.aspx)，选中的人员写回打开本页的窗口
        function GetText(url) { var x = new XMLHttpRequest(); x.open('GET', url, false); x.send(null); return x.responseText; }
        function Fill(list, str) {
            list.options.length = 0;
            if (str == '') return;
            var items = str.split(',');
            for (var i = 0; i < items.length; i++) { var p = items[i].split('|'); list.options.add(new Option(p[p.length - 1], p[0])); }
        }
        function Arg(name) { var m = new RegExp('[?&]' + name + '=([^&]*)').exec(location.search); return m ? m[1] : ''; }
        function LoadDept() {
            Fill(document.getElementById('listDept'), GetText('GetDDLTwoStr.aspx?ddlOneName=' + encodeURIComponent(document.getElementById('ddlUnits').value)));
            LoadUser();
        }
        function LoadUser() {
            var dept = document.getElementById('listDept').value;
            Fill(document.getElementById('listAccount'), dept == '' ? '' : GetText('GetUserNameStr.aspx?ddlOneName=' + encodeURIComponent(document.getElementById('ddlUnits').value) + '&ddlTwoName=' + encodeURIComponent(dept)));
        }
        function AddUser() {
            var list = document.getElementById('listAccount');
            if (list.selectedIndex < 0) return;
            var o = list.options[list.selectedIndex];
            var ids = opener.document.getElementById(Arg('ids')), names = opener.document.getElementById(Arg('names'));
            if ((',' + ids.value).indexOf(',' + o.value + ',') < 0) { ids.value += o.value + ','; names.value += o.text + ','; }
            document.getElementById('lblReceiver').innerHTML = names.value;
        }
        function ClearUser() {
            opener.document.getElementById(Arg('ids')).value = '';
            opener.document.getElementById(Arg('names')).value = '';
            document.getElementById('lblReceiver').innerHTML = '';
        }
    </script>
</head>
<body style="font-size:12px" onload="LoadDept();">
    <form id="Receiver" runat="server">
    <asp:DropDownList ID="ddlUnits" runat="server" onchange="LoadDept();"></asp:DropDownList>
    <asp:DropDownList ID="listDept" runat="server" onchange="LoadUser();"></asp:DropDownList>
    <asp:DropDownList ID="listAccount" runat="server"></asp:DropDownList>
    <input type="button" value="添加" onclick="AddUser();" />
    <input type="button" value="清空" onclick="ClearUser();" />
    <input type="button" value="关闭" onclick="window.close();" /><br />
    已选：<asp:Label ID="lblReceiver" runat="server"></asp:Label>
    </form>
</body>
</html>
