<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectDepartment.aspx.cs" Inherits="Vote_SelectDepartment" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择单位</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px">
        单位：<br />
        <asp:ListBox ID="listAccount" runat="server" Rows="10" Width="200px"></asp:ListBox>
    </div>
    </form>
</body>
</html>
