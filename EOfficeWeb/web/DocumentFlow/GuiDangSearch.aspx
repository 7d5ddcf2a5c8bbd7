<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GuiDangSearch.aspx.cs" Inherits="DocumentFlow_GuiDangSearch" %>
<%@ Register Src="~/Controls/Advice.ascx" TagName="Advice" TagPrefix="uc1" %>
<%@ Register Src="~/Controls/FpAdvice.ascx" TagName="FpAdvice" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>归档查询</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>归档类别：<asp:DropDownList ID="ddlOne" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOne_SelectedIndexChanged"></asp:DropDownList>
        <asp:DropDownList ID="ddlTwo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTwo_SelectedIndexChanged"></asp:DropDownList>
        <asp:DropDownList ID="ddlThree" runat="server"></asp:DropDownList>
        <asp:Button ID="btnSearch" runat="server" Text="查 询" OnClick="btnSearch_Click" /></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Subject" HeaderText="主题" />
            <asp:BoundField DataField="Author" HeaderText="拟稿人" />
            <asp:BoundField DataField="FileDate" HeaderText="日期" />
            <asp:BoundField DataField="RegisterNameDep" HeaderText="登记单位" />
            <asp:TemplateField HeaderText="内容">
                <ItemTemplate><asp:LinkButton ID="lbContent" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbContent_Command1">内容</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="发文单">
                <ItemTemplate><asp:LinkButton ID="lbFp" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbFp_Command1">发文单</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="办理结果">
                <ItemTemplate><asp:LinkButton ID="lbResult" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbResult_Command">办理结果</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <asp:Panel ID="Panel1" runat="server"><uc1:FpAdvice ID="FpAdvice1" runat="server" /></asp:Panel>
    <asp:Panel ID="Panel2" runat="server"><uc1:Advice ID="Advice1" runat="server" /></asp:Panel>
    </form>
</body>
</html>
