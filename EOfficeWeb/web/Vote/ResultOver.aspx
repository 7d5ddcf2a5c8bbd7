<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default_Over.aspx.cs" Inherits="Vote_DefaultOver" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>投票结果</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px">
    <table width="98%" border="0" cellpadding="3" cellspacing="0" align="center">
        <tr><td bgcolor="#e8f4ff"><b>投票主题：<%=Vote_Theme %></b>　共 <asp:Label ID="NumAll_label" runat="server"></asp:Label> 票</td></tr>
    </table>
    <%=GetResult() %>
    <br />
    <a href="All_Vote.aspx">返回</a>
    </div>
    </form>
</body>
</html>
