<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>办公自动化系统</title>
</head>
<frameset rows="40,*" frameborder="0">
    <frame src="MainLeft.aspx" name="top" scrolling="no" noresize="noresize" />
    <frameset cols="200,*">
        <frame src="Left.aspx" name="left" />
        <frame src="Desktop.aspx" name="main" />
    </frameset>
</frameset>
</html>
