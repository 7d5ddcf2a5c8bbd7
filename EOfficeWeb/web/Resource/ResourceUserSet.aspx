<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceUserSet.aspx.cs" Inherits="eoffice.Resource.Resource_ResourceUserSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>资源管理人员设置</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server">
    <asp:GridView ID="gvResource" runat="server" AutoGenerateColumns="false" CellPadding="3" Width="100%">
        <Columns>
            <asp:BoundField DataField="ClassName" HeaderText="资源类别" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="lbAppend" runat="server" CommandArgument='<%# Container.DataItemIndex %>' OnCommand="lbAppend_Command">设置管理人员</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
