<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainLeft.aspx.cs" Inherits="MainLeft" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>办公自动化系统</title>
    <script type="text/javascript">
        // 提醒：每30秒取一次 GetReferenceNum.aspx（公文,主办,传阅,邮件,在线人数,投票,新短信,isClose）
        var msgShown = false;
        function getReferenceNum() {
            var x = new XMLHttpRequest();
            x.open("GET", "GetReferenceNum.aspx?t=" + new Date().getTime(), true);
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                var f = x.responseText.split(",");
                if (f.length != 8) return;
                for (var i = 0; i < 6; i++) document.getElementById("num" + i).innerHTML = f[i];
                if (f[6] == "1" && !msgShown) window.open("Msg/MsgDetails.aspx", "main");
                msgShown = f[6] == "1";
                if (f[7] != "no") top.location = "CloseWin.aspx?Action=1";
            };
            x.send(null);
        }
        window.onload = function () { getReferenceNum(); setInterval(getReferenceNum, 30000); };
    </script>
</head>
<body style="margin:0;background:#336699;color:#ffffff;font-size:14px">
    <form id="form1" runat="server">
    <div style="padding:10px">办公自动化系统
        <a href="Desktop.aspx" target="main" style="color:#ffffff">桌面</a>
        <a href="Document/MyWork.aspx" target="main" style="color:#ffffff">公文(<span id="num0">0</span>)</a>
        <a href="DocumentFlow/NiGaoAreadySend.aspx?SelID=2" target="main" style="color:#ffffff">主办(<span id="num1">0</span>)</a>
        <a href="DocumentFlow/DocumentChuanYue.aspx?selID=1" target="main" style="color:#ffffff">传阅(<span id="num2">0</span>)</a>
        <a href="Email/Default.aspx" target="main" style="color:#ffffff">邮件(<span id="num3">0</span>)</a>
        <a href="OnlineUsers.aspx" target="main" style="color:#ffffff">在线(<span id="num4">0</span>)</a>
        <a href="Vote/All_Vote.aspx" target="main" style="color:#ffffff">投票(<span id="num5">0</span>)</a>
        <a href="CloseWin.aspx" target="_top" style="color:#ffffff">退出</a></div>
    </form>
</body>
</html>
