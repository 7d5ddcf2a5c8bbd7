<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupNameModify.aspx.cs" Inherits="Modules_Resource_GroupNameModify" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>分组改名</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        分组名称：<asp:TextBox ID="txtGroupName" runat="server" MaxLength="30"></asp:TextBox>
        <asp:Button ID="btnSave" runat="server" Text="保 存" OnClick="btnSave_Click" />
        <a href="GroupManage.aspx">返回</a>
    </div>
    </form>
</body>
</html>
