<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Resources.aspx.cs" Inherits="Resource_Resources" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源列表</title>
    <style type="text/css">.STYLE { color: #ff0000; }</style>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>当前类别：<asp:Label ID="lbClass" runat="server"></asp:Label>
        关键字：<asp:TextBox ID="tbCondition" runat="server"></asp:TextBox>
        <asp:Button ID="Button1" runat="server" Text="检 索" OnClick="Button1_Click" /></div>
    <asp:DataList ID="dlResource" runat="server" Width="100%" CellPadding="3">
        <ItemTemplate>
            <a href='ResourceBrowse.aspx?autoid=<%# Eval("AutoID") %>'><%# GetStr(Eval("Title").ToString()) %></a>
            （<%# Eval("ReleaseName") %>，<%# Eval("InDate") %>）<br /><%# GetStr(Eval("Summary").ToString()) %>
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
