<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentChuanYue.aspx.cs" Inherits="DocumentFlow_DocumentChuanYue" %>
<%@ Register Src="~/Controls/Advice.ascx" TagName="Advice" TagPrefix="uc1" %>
<%@ Register Src="~/Controls/FpAdvice.ascx" TagName="FpAdvice" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文传阅</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div><asp:Label ID="lbTitle" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Subject" HeaderText="主题" />
            <asp:BoundField DataField="Author" HeaderText="拟稿人" />
            <asp:BoundField DataField="FileDate" HeaderText="日期" />
            <asp:TemplateField HeaderText="内容">
                <ItemTemplate><asp:LinkButton ID="lbContent" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbContent_Command">内容</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="办理">
                <ItemTemplate><asp:LinkButton ID="lbBanLi" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbBanLi_Command">办理</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="转发">
                <ItemTemplate><asp:LinkButton ID="lbReSend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbReSend_Command">转发</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="发文单">
                <ItemTemplate><asp:LinkButton ID="lbFp" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbFp_Command">发文单</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="办理结果">
                <ItemTemplate><asp:LinkButton ID="lbResult" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbResult_Command">办理结果</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="已阅">
                <ItemTemplate><asp:LinkButton ID="lbAreadyBl" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbAreadyBl_Command">已阅</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <asp:Panel ID="panelResult" runat="server">
        <table width="100%" border="1" cellspacing="0" cellpadding="3">
            <tr><td>办理人：</td><td><asp:TextBox ID="tb_name" runat="server" ReadOnly="true"></asp:TextBox><asp:TextBox ID="tb_id" runat="server" style="display:none"></asp:TextBox>
                <asp:DropDownList ID="ddlType" runat="server">
                    <asp:ListItem Value="bgs">办公室意见</asp:ListItem>
                    <asp:ListItem Value="ld">领导批示</asp:ListItem>
                    <asp:ListItem Value="jg">办理结果</asp:ListItem>
                    <asp:ListItem Value="dw">承办单位意见</asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td>办理意见：</td><td><asp:TextBox ID="tb_advice" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
            <tr><td colspan="2" align="center"><asp:Button ID="btn_bl" runat="server" Text="办 理" OnClick="btn_bl_Click" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="panelAdcive" runat="server"><uc1:Advice ID="Advice1" runat="server" /></asp:Panel>
    <asp:Panel ID="panelFp" runat="server"><uc1:FpAdvice ID="FpAdvice1" runat="server" /></asp:Panel>
    </form>
</body>
</html>
