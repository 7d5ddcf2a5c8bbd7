<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentRegister.aspx.cs" Inherits="DocumentFlow_DocumentRegister" %>
<%@ Register Src="~/Controls/fp.ascx" TagName="fp" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>公文登记</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <div>公文登记：<asp:Button ID="btnOpen" runat="server" Text="建立Word收文" OnClick="btnOpen_Click" />
        <asp:Button ID="Button1" runat="server" Text="建立Excel收文" OnClick="Button1_Click" /></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
        <Columns>
            <asp:BoundField DataField="Subject" HeaderText="主题" />
            <asp:BoundField DataField="Author" HeaderText="拟稿人" />
            <asp:BoundField DataField="FileDate" HeaderText="日期" />
            <asp:TemplateField HeaderText="内容">
                <ItemTemplate><asp:LinkButton ID="lbContent" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbContent_Command">内容</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="登记">
                <ItemTemplate><asp:LinkButton ID="lbRegister" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbRegister_Command">登记</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="转发">
                <ItemTemplate><asp:LinkButton ID="lbReSend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbReSend_Command">转发</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="发文单">
                <ItemTemplate><asp:LinkButton ID="lbFp" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbFp_Command">发文单</asp:LinkButton></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    <table id="tabReg" runat="server" width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td colspan="4" align="center">文件登记<asp:TextBox ID="tb_RecordID" runat="server" style="display:none"></asp:TextBox></td></tr>
        <tr><td>主　题：</td><td><asp:TextBox ID="tb_subject" runat="server" ReadOnly="true"></asp:TextBox></td>
            <td>来文单位：</td><td><asp:TextBox ID="tb_dw" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>发文字号：</td><td><asp:TextBox ID="tb_zh" runat="server"></asp:TextBox></td>
            <td>主题词：</td><td><asp:TextBox ID="tb_entitle" runat="server"></asp:TextBox></td></tr>
        <tr><td>序　号：</td><td><asp:TextBox ID="tb_XuHao" runat="server" MaxLength="10"></asp:TextBox></td>
            <td>分类号：</td><td><asp:TextBox ID="tb_FenLeiHao" runat="server" MaxLength="10"></asp:TextBox></td></tr>
        <tr><td>密　级：</td><td><asp:DropDownList ID="ddl_MiJi" runat="server">
                <asp:ListItem>普通</asp:ListItem><asp:ListItem>秘密</asp:ListItem><asp:ListItem>机密</asp:ListItem><asp:ListItem>绝密</asp:ListItem>
            </asp:DropDownList></td>
            <td>份　数：</td><td><asp:TextBox ID="tb_YsFs" runat="server"></asp:TextBox></td></tr>
        <tr><td>主送单位：</td><td><asp:TextBox ID="tb_ZsDanWei" runat="server"></asp:TextBox></td>
            <td>抄送单位：</td><td><asp:TextBox ID="tb_CsDanWei" runat="server"></asp:TextBox></td></tr>
        <tr><td>正　文：</td><td><asp:TextBox ID="tb_ZhenWen" runat="server"></asp:TextBox></td>
            <td>附　件：</td><td><asp:TextBox ID="tb_FuJian" runat="server"></asp:TextBox></td></tr>
        <tr><td colspan="4" align="center"><asp:Button ID="btnRegister" runat="server" Text="登 记" OnClick="btnRegister_Click" /></td></tr>
    </table>
    <asp:Panel ID="Panel1" runat="server"><uc1:fp ID="Fp1" runat="server" /></asp:Panel>
    </form>
</body>
</html>
