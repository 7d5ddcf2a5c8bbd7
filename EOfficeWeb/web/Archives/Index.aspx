<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="Archives_Index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>人事档案</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>单位：<asp:DropDownList ID="ddlUnits" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnits_SelectedIndexChanged"></asp:DropDownList>
        部门：<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList>
        档案：<asp:DropDownList ID="ddlSel" runat="server">
            <asp:ListItem Value="all">全部人员</asp:ListItem>
            <asp:ListItem Value="noarchives">未建档人员</asp:ListItem>
            <asp:ListItem Value="archives">已建档人员</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnSerch" runat="server" Text="查 询" OnClick="btnSerch_Click" /></div>
    <asp:GridView ID="gvArchives" runat="server" AutoGenerateColumns="false" Width="100%" OnRowCommand="gvArchives_RowCommand">
        <Columns>
            <asp:BoundField DataField="RealName" HeaderText="姓名" />
            <asp:BoundField DataField="Sex" HeaderText="性别" />
            <asp:BoundField DataField="Units" HeaderText="单位" />
            <asp:BoundField DataField="Dept" HeaderText="部门" />
            <asp:BoundField DataField="Duty" HeaderText="职务" />
            <asp:BoundField DataField="Phone" HeaderText="电话" />
            <asp:ButtonField CommandName="SetArchives" Text="建档" HeaderText="建档" />
            <asp:ButtonField CommandName="BrowseArchives" Text="查看" HeaderText="查看" />
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
