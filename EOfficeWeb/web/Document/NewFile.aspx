<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NewFile.aspx.cs" Inherits="Document_NewFile" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>新建公文</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    模板类别：<asp:DropDownList ID="ddlStyleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStyleType_SelectedIndexChanged"></asp:DropDownList>
    <asp:LinkButton ID="lbAll" runat="server" OnClick="lbAll_Click">全部模板</asp:LinkButton>
    <asp:GridView ID="gvStyleList" runat="server" AutoGenerateColumns="false" Width="100%" EmptyDataText="没有可用的公文模板">
        <Columns>
            <asp:BoundField DataField="Style_Name" HeaderText="模板名称" />
            <asp:BoundField DataField="Style_Remark" HeaderText="模板说明" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbNewFile" runat="server" CommandArgument="<%# Container.DataItemIndex %>" OnCommand="lbNewFile_Command">拟稿</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:PageNavigation ID="PageNavigation1" runat="server" />
    </form>
</body>
</html>
