<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote_All_People.aspx.cs" Inherits="Vote_All_People" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>投票人</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px">
    <b>投此选项的人员</b>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_People" HeaderText="投票人" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("VID") %>' OnClick="LinkButton1_Click">返回投票结果</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </div>
    </form>
</body>
</html>
