<%@ Page Language="C#" AutoEventWireup="true" Inherits="EOffice.Web.BasePage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>查看登录图片</title>
</head>
<body style="font-size:12px">
    <img src="images/LoginPic/<%= HttpUtility.UrlPathEncode(new EOffice.EOfficeBLL.EOfficer().GetLoginPicName(Convert.ToInt32(Request.QueryString["loginPicID"]))) %>" alt="登录图片" /><br />
    <a href="LoginPicSet.aspx">返回</a>
</body>
</html>
