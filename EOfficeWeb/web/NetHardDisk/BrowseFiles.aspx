<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BrowseFiles.aspx.cs" Inherits="NetHardDisk_BrowseFiles" %>
<%@ Register TagPrefix="Upload" Namespace="Brettle.Web.NeatUpload" Assembly="Brettle.Web.NeatUpload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>网络硬盘</title>
    <style type="text/css">
        .FolderRow { background: #f0f4fa; } .FileRow { background: #ffffff; } .GridLink { color: #003399; }
    </style>
    <script type="text/javascript">
        function Post(button, param, extra) {
            document.getElementById('funcParam').value = param;
            document.getElementById('funcExtraParam').value = extra;
            document.getElementById(button).click();
        }
        function Rename(path) {
            var name = prompt('请输入新名称：', path.substring(path.lastIndexOf('/') + 1));
            if (name) Post('btnRename', path, name);
        }
        function SetAttributes(path) {
            var attr = prompt('请输入属性（A 存档、R 只读、H 隐藏、S 系统）：', '');
            if (attr != null) Post('btnSetAttributes', path, attr);
        }
        function CopyMove(extra) {
            var target = prompt('请输入目标目录：', '');
            if (target) Post('btnCopyMove', target, extra);
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <div>当前目录：<asp:Label ID="lblPath" runat="server"></asp:Label>
        <asp:Label ID="StatusMessage" runat="server" ForeColor="Red" Visible="false"></asp:Label>
        <asp:Label ID="FolderStyle" runat="server" Text="FolderRow" Visible="false"></asp:Label>
        <asp:Label ID="FileStyle" runat="server" Text="FileRow" Visible="false"></asp:Label></div>
    <input type="hidden" id="funcParam" runat="server" />
    <input type="hidden" id="funcExtraParam" runat="server" />
    <table id="tabSel" runat="server"><tr><td>请选择目录：</td></tr></table>
    <asp:Table ID="tabFolder" runat="server" CellPadding="3"></asp:Table>
    <asp:Table ID="FoldersAndFiles" runat="server" CellPadding="3" Width="100%"></asp:Table>
    <table id="tabOperator" runat="server" cellpadding="3">
        <tr><td>
            <table id="tabUp" runat="server"><tr><td>
                <Upload:InputFile ID="UploadedFile" runat="server" />
                <asp:Button ID="btnUpload" runat="server" Text="上传文件" OnClick="Upload_Click" />
            </td></tr></table>
        </td><td>
            <table id="tabCreatFolder" runat="server"><tr><td>
                <input type="text" id="txtNewFolder" style="width:100px" />
                <asp:Button ID="btnCreateDir" runat="server" Text="新建文件夹" OnClientClick="document.getElementById('funcParam').value=document.getElementById('txtNewFolder').value;" OnClick="CreateDir_Click" />
            </td></tr></table>
        </td><td>
            <table id="tabDel" runat="server"><tr><td>
                <asp:Button ID="btnDelete" runat="server" Text="删除选中" OnClientClick="return confirm('确定删除选中的文件和文件夹吗？');" OnClick="Delete_Click" />
                <input type="button" value="复制选中" onclick="CopyMove('copy');" />
                <input type="button" value="移动选中" onclick="CopyMove('move');" />
            </td></tr></table>
        </td></tr>
    </table>
    <div style="display:none">
        <asp:Button ID="btnRename" runat="server" OnClick="Rename_Click" />
        <asp:Button ID="btnSetAttributes" runat="server" OnClick="SetAttributes_Click" />
        <asp:Button ID="btnCopyMove" runat="server" OnClick="CopyMove_Click" />
    </div>
    </form>
</body>
</html>
