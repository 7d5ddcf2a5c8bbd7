<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Rss_Update.aspx.cs" Inherits="Rss_Rss_Update" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>RSS更新</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table id="Table1" runat="server" width="100%" cellpadding="3">
        <tr><td>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
                <Columns>
                    <asp:BoundField DataField="RssID" HeaderText="编号" />
                    <asp:BoundField DataField="RssURL" HeaderText="RSS地址" />
                    <asp:BoundField DataField="Category" HeaderText="类别" />
                    <asp:TemplateField HeaderText="操作">
                        <ItemTemplate>
                            <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("RssID") %>' OnClick="LinkButton1_Click">更新</asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <uc:PageNavigation ID="PageNavigation1" runat="server" />
        </td></tr>
    </table>
    </form>
</body>
</html>
