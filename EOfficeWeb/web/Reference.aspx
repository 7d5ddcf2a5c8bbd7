<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Reference.aspx.cs" Inherits="Reference" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server"><title>参考</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
