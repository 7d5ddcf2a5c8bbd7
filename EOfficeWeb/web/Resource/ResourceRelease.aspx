<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourceRelease.aspx.cs" Inherits="Resource_ResourceRelease" %>
<%@ Register TagPrefix="SoldeBex" Namespace="SoldeBex" Assembly="SoldeBex" %>
<%@ Register TagPrefix="Upload" Namespace="Brettle.Web.NeatUpload" Assembly="Brettle.Web.NeatUpload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>发布资源</title>
</head>
<body style="font-size:12px">
    <form id="mCompose" runat="server" enctype="multipart/form-data">
    <table cellpadding="3">
        <tr><td>类　别：</td><td><asp:DropDownList ID="ddlClassName" runat="server"></asp:DropDownList></td></tr>
        <tr><td>标　题：</td><td><asp:TextBox ID="tbTitle" runat="server" Width="400"></asp:TextBox></td></tr>
        <tr><td>摘　要：</td><td><asp:TextBox ID="txtSummary" runat="server" Width="400" TextMode="MultiLine" Rows="3"></asp:TextBox></td></tr>
        <tr><td>查看人：</td><td><asp:CheckBox ID="cbAll" runat="server" Text="全部人员" />
            <input type="text" id="txtSendTo" name="txtSendTo" value="<%= SendToRealName %>" readonly="readonly" style="width:300px" />
            <input type="hidden" id="txtSendToUnits" name="txtSendToUnits" value="<%= SendToUnits %>" />
            <input type="button" value="选择人员" onclick="window.open('SelectReceiver.aspx','select','width=500,height=200');" /></td></tr>
        <tr><td>内　容：</td><td><SoldeBex:TALVADOR ID="txtContent" runat="server" UploadScript="TALVADOR_OpenUpload();" /></td></tr>
        <tr><td>附　件：</td><td><Upload:InputFile ID="FileAttach" runat="server" />
            <asp:Button ID="btnUploadAttFile" runat="server" Text="上传附件" OnClick="btnUploadAttFile_Click" />
            <Upload:ProgressBar ID="pbProgressBar" runat="server" /><br />
            <asp:ListBox ID="listUp" runat="server" SelectionMode="Multiple" Width="300" Rows="4"></asp:ListBox>
            <asp:Button ID="btnAttFileDel" runat="server" Text="删除附件" OnClick="btnAttFileDel_Click" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSend" runat="server" Text="发 布" OnClick="btnSend_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
