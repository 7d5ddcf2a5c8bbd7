<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Announce.aspx.cs" Inherits="Forum_Announce" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>发表新帖</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div style="text-align:center;font-size:14px"><b>发表新帖</b></div>
    <a href="Default.aspx">论坛首页</a>　<a href="SubjectList.aspx">主题列表</a>
    <table cellpadding="3" cellspacing="0" border="0" style="font-size:12px">
        <tr><td align="right">主　题：</td><td><input type="text" name="txtTitle" size="60" /></td></tr>
        <tr><td align="right" valign="top">内　容：</td><td><textarea name="txtBody" rows="12" cols="70"></textarea></td></tr>
        <tr><td></td><td><input type="submit" value="发 表" /> <input type="reset" value="重 写" /></td></tr>
    </table>
    </form>
</body>
</html>
