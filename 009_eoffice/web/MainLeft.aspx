<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainLeft.aspx.cs" Inherits="MainLeft" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>办公自动化系统</title>
</head>
<body style="margin:0;background:#336699;color:#ffffff;font-size:14px">
    <form id="form1" runat="server">
    <div style="padding:10px">办公自动化系统
        <a href="Desktop.aspx" target="main" style="color:#ffffff">桌面</a>
        <a href="CloseWin.aspx" target="_top" style="color:#ffffff">退出</a></div>
    </form>
</body>
</html>
