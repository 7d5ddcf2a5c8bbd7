<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Document_EditStyle.aspx.cs" Inherits="Document_EditStyle" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>编辑公文模板</title>
</head>
<body style="font-size:12px">
    <form id="mEditStyle" runat="server" enctype="multipart/form-data">
    <table>
        <tr><td>模板名称：</td><td><asp:TextBox ID="txtStyleName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>模板类别：</td><td><asp:DropDownList ID="ddlStyleType" runat="server"></asp:DropDownList></td></tr>
        <tr><td>所属单位：</td><td><asp:DropDownList ID="ddlUnits" runat="server"></asp:DropDownList></td></tr>
        <tr><td>固定流程：</td><td><asp:DropDownList ID="ddlFlowType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFlowType_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlFlowName" runat="server"></asp:DropDownList></td></tr>
        <tr><td valign="top">模板说明：</td><td><asp:TextBox ID="txtStyleRemark" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox></td></tr>
        <tr><td>模板文件：</td><td><input type="file" id="fileTemplate" runat="server" /></td></tr>
        <tr id="Template" runat="server"><td>现有文件：</td><td><asp:Label ID="lblTemplate" runat="server"></asp:Label>
            <asp:CheckBox ID="cbClear" runat="server" Text="清除模板文件" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="cmdOK" runat="server" Text="保存并定义字段" OnClick="cmdOK_Click" />
            <a href="ManageStyle.aspx">返回</a></td></tr>
    </table>
    </form>
</body>
</html>
