<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PageNavigation.ascx.cs" Inherits="Controls_PageNavigation" %>
<div style="font-size:12px">
    第<asp:Label ID="LabelCurrentPage" runat="server"></asp:Label>页/共<asp:Label ID="LabelPageCount" runat="server"></asp:Label>页
    <asp:LinkButton ID="PageFirst" runat="server" OnClick="PageFirst_Click">首页</asp:LinkButton>
    <asp:LinkButton ID="PagePrev" runat="server" OnClick="PagePrev_Click">上一页</asp:LinkButton>
    <asp:LinkButton ID="PageNext" runat="server" OnClick="PageNext_Click">下一页</asp:LinkButton>
    <asp:LinkButton ID="PageEnd" runat="server" OnClick="PageEnd_Click">末页</asp:LinkButton>
    <asp:DropDownList ID="GoPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GoPage_SelectedIndexChanged"></asp:DropDownList>
</div>
