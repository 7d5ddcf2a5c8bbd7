<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Forum_Default.aspx.cs" Inherits="Forum_Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>论坛</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div style="text-align:center;font-size:14px"><b>论坛首页</b></div>
    <table width="100%" cellpadding="3" cellspacing="1" border="0" style="font-size:12px;background-color:#cccccc">
        <tr style="background-color:#dde8f5"><td>版块</td><td width="60">主题</td><td width="60">帖子</td><td width="160">最后发表</td></tr>
        <tr style="background-color:#ffffff"><td colspan="4">暂无版块</td></tr>
    </table>
    <a href="SubjectList.aspx">主题列表</a>　<a href="Announce.aspx">发表新帖</a>　<a href="ForumSet.aspx">版块设置</a>
    </form>
</body>
</html>
