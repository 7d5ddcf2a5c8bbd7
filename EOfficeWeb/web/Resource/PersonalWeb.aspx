<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PersonalWeb.aspx.cs" Inherits="Resource_PersonalWeb" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>个人网址</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>
        网址：<asp:TextBox ID="txtWeb" runat="server" Text="http://" Width="200"></asp:TextBox>
        名称：<asp:TextBox ID="txtName" runat="server" Width="120"></asp:TextBox>
        类型：<asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem>工作</asp:ListItem><asp:ListItem>学习</asp:ListItem><asp:ListItem>娱乐</asp:ListItem><asp:ListItem>其他</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnAppend" runat="server" Text="添 加" OnClick="btnAppend_Click" />
        <asp:Button ID="btnSearch" runat="server" Text="管 理" OnClick="btnSearch_Click" />
    </div>
    <table width="100%" cellpadding="3"><tr>
            <td valign="top" width="25%"><b>工作</b> <a href="More.aspx?id=1">更多...</a>
                <asp:DataList ID="DataList1" runat="server">
                    <ItemTemplate><a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a></ItemTemplate>
                </asp:DataList></td>
            <td valign="top" width="25%"><b>学习</b> <a href="More.aspx?id=2">更多...</a>
                <asp:DataList ID="DataList2" runat="server">
                    <ItemTemplate><a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a></ItemTemplate>
                </asp:DataList></td>
            <td valign="top" width="25%"><b>娱乐</b> <a href="More.aspx?id=3">更多...</a>
                <asp:DataList ID="DataList3" runat="server">
                    <ItemTemplate><a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a></ItemTemplate>
                </asp:DataList></td>
            <td valign="top" width="25%"><b>其他</b> <a href="More.aspx?id=4">更多...</a>
                <asp:DataList ID="DataList4" runat="server">
                    <ItemTemplate><a href='<%# Eval("WebAddress") %>' target="_blank"><%# Eval("WebName") %></a></ItemTemplate>
                </asp:DataList></td>
    </tr></table>
    </form>
</body>
</html>
