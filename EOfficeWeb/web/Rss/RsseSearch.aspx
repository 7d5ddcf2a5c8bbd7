<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RsseSearch.aspx.cs" Inherits="Rss_RsseSearch" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>RSS搜索</title>
</head>
<frameset cols="200,*">
    <frame name="RssLeft" src="Rssleft.aspx" />
    <frame name="ResourceMain" src="Rss.aspx" />
</frameset>
</html>
