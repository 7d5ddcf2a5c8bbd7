<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShareWeb.aspx.cs" Inherits="eoffice.Resource.Resource_ShareWeb" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>共享网址</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        名称：<asp:TextBox ID="txtName" runat="server" Width="120"></asp:TextBox>
        类型：<asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem>工作</asp:ListItem><asp:ListItem>学习</asp:ListItem><asp:ListItem>娱乐</asp:ListItem><asp:ListItem>其他</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnSearch" runat="server" Text="查 询" OnClick="btnSearch_Click" />
    </div>
    <asp:DataList ID="dl" runat="server" Width="100%" CellPadding="3">
        <ItemTemplate>
            <a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a>
            （<%# Eval("sType") %>，共享人：<%# GetStr((int)Eval("UserID")) %>）
        </ItemTemplate>
    </asp:DataList>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
