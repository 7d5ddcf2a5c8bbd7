<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SubjectList.aspx.cs" Inherits="Forum_SubjectList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>主题列表</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div style="text-align:center;font-size:14px"><b>主题列表</b></div>
    <a href="Default.aspx">论坛首页</a>　<a href="Announce.aspx">发表新帖</a>
    <table width="100%" cellpadding="3" cellspacing="1" border="0" style="font-size:12px;background-color:#cccccc">
        <tr style="background-color:#dde8f5"><td>主题</td><td width="80">作者</td><td width="60">回复</td><td width="60">查看</td><td width="160">最后回复</td></tr>
        <tr style="background-color:#ffffff"><td colspan="5">暂无主题</td></tr>
    </table>
    </form>
</body>
</html>
