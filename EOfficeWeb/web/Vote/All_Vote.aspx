<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote_All_Vote.aspx.cs" Inherits="Vote_All_Vote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>投票</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="font-size:12px">
    <b>待投票</b>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_Theme" HeaderText="投票主题" />
            <asp:BoundField DataField="Vote_Pattern" HeaderText="投票类型" />
            <asp:BoundField DataField="Release_person" HeaderText="发布人" />
            <asp:BoundField DataField="Release_date" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Expired_date" HeaderText="截止日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <a href='Vote.aspx?Vote_ID=<%# Eval("Vote_ID") %>'>投票</a>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <b>已投票</b>
    <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_Theme" HeaderText="投票主题" />
            <asp:BoundField DataField="Vote_Pattern" HeaderText="投票类型" />
            <asp:BoundField DataField="Release_person" HeaderText="发布人" />
            <asp:BoundField DataField="Release_date" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Expired_date" HeaderText="截止日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton2" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton2_Click">查看结果</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation3" runat="server" />
    <b>已结束的投票</b>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="False" Width="98%" CellPadding="3">
        <Columns>
            <asp:BoundField DataField="Vote_Theme" HeaderText="投票主题" />
            <asp:BoundField DataField="Vote_Pattern" HeaderText="投票类型" />
            <asp:BoundField DataField="Release_person" HeaderText="发布人" />
            <asp:BoundField DataField="Release_date" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
            <asp:BoundField DataField="Expired_date" HeaderText="截止日期" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("Vote_ID") %>' OnClick="LinkButton1_Click">查看结果</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation2" runat="server" />
    </div>
    </form>
</body>
</html>
