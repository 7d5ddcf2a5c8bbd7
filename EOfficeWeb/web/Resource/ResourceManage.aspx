<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceManage.aspx.cs" Inherits="Resource_ResourceManage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>资源管理</title>
</head>
<frameset cols="200,*">
    <frame name="ResourceManageLeft" src="ResourceManageLeft.aspx" />
    <frame name="ResourceManageMain" src="ResourceManageMain.aspx" />
</frameset>
</html>
