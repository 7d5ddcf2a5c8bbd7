<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="More.aspx.cs" Inherits="eoffice.Resource.Resource_More" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>更多网址</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <a href="PersonalWeb.aspx">返回</a>
    <asp:DataList ID="DataList1" runat="server" Width="100%" CellPadding="3">
        <ItemTemplate>
            <a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a>（共享：<%# GetStr(Eval("isRelease").ToString()) %>）
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
