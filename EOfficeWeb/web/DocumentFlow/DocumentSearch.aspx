<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlow_DocumentSearch.aspx.cs" Inherits="DocumentFlow_DocumentSearch" %>
<%@ Register Src="~/Controls/Advice.ascx" TagName="Advice" TagPrefix="uc1" %>
<%@ Register Src="~/Controls/FpAdvice.ascx" TagName="FpAdvice" TagPrefix="uc1" %>
<%@ Register TagPrefix="wcl" Namespace="WebControlLibrary" Assembly="WebControlLibrary" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文查询</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td>主　题：</td><td><asp:TextBox ID="tbTitle" runat="server"></asp:TextBox></td>
            <td>登记日期：</td><td><wcl:InputCalendar ID="DateBegin" runat="server" /> 至 <wcl:InputCalendar ID="DateEnd" runat="server" /></td></tr>
        <tr><td>发文字号：</td><td><asp:TextBox ID="tbWh" runat="server"></asp:TextBox></td>
            <td>主题词：</td><td><asp:TextBox ID="tbEntitle" runat="server"></asp:TextBox></td></tr>
        <tr><td colspan="4" align="center"><asp:Button ID="btnSubmint" runat="server" Text="查 询" OnClick="btnSubmint_Click" />
            <asp:Button ID="Button2" runat="server" Text="重 置" OnClick="Button2_Click" /></td></tr>
    </table>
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
    <asp:Panel ID="panelFp" runat="server"><uc1:FpAdvice ID="FpAdvice1" runat="server" /></asp:Panel>
    <asp:Panel ID="panelResult" runat="server"><uc1:Advice ID="Advice1" runat="server" /></asp:Panel>
    </form>
</body>
</html>
