<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote_Edit_Vote.aspx.cs" Inherits="Vote_Edit_Vote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>编辑投票</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px"><a href="Management_Vote.aspx">投票管理</a></div>
    </form>
</body>
</html>
