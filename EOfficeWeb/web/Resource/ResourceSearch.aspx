<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceSearch.aspx.cs" Inherits="eoffice.Resource.Resource_ResourceSearch" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>资源检索</title>
</head>
<frameset cols="200,*">
    <frame name="ResourceLeft" src="Resourceleft.aspx" />
    <frame name="ResourceMain" src="Resources.aspx" />
</frameset>
</html>
