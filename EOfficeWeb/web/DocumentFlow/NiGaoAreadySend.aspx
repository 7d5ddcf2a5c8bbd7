<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NiGaoAreadySend.aspx.cs" Inherits="DocumentFlow_NiGaoAreadySend" %>
<%@ Register Src="~/Controls/fp.ascx" TagName="fp" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>拟稿</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div><asp:Label ID="lbTitle" runat="server"></asp:Label></div>
    <asp:GridView ID="gvCaoGao" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Subject" HeaderText="主题" />
            <asp:BoundField DataField="Author" HeaderText="拟稿人" />
            <asp:TemplateField HeaderText="内容">
                <ItemTemplate><asp:LinkButton ID="lbContent" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbContent_Command">内容</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="批示">
                <ItemTemplate><asp:LinkButton ID="lbFengPi" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbFengPi_Command">批示</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="办理">
                <ItemTemplate><asp:LinkButton ID="lbBanLi" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbBanLi_Command">办理</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="发送">
                <ItemTemplate><asp:LinkButton ID="lbReSend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbReSend_Command">发送</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="FileDate" HeaderText="日期" />
            <asp:TemplateField HeaderText="已办">
                <ItemTemplate><asp:LinkButton ID="lbAreadyBl" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbAreadyBl_Command">已办</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <table id="tabfp" runat="server" width="100%"><tr><td><uc1:fp ID="Fp1" runat="server" /></td></tr></table>
    </form>
</body>
</html>
