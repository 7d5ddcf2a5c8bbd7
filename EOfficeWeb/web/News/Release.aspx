<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Release.aspx.cs" Inherits="News_Release" %>
<%@ Register TagPrefix="SoldeBex" Namespace="SoldeBex" Assembly="SoldeBex" %>
<%@ Register TagPrefix="Upload" Namespace="Brettle.Web.NeatUpload" Assembly="Brettle.Web.NeatUpload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>发布新闻公告</title>
    <script type="text/javascript">
        function SelectDept()
        {
            window.open("SelectDepartment.aspx", "dept", "width=260,height=320,left=100,top=100,scrollbars=0,status=0,resizable=0");
        }
    </script>
</head>
<body style="font-size:12px">
    <form id="mRelease" runat="server">
    <table cellpadding="3" cellspacing="1" border="0" width="720" style="font-size:12px">
        <tr><td colspan="2" align="center"><b>发布新闻公告</b></td></tr>
        <tr>
            <td width="80" align="right">标　题：</td>
            <td><asp:TextBox ID="tbTitle" runat="server" Width="420px" MaxLength="100"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbTitle" ErrorMessage="标题不能为空!" Display="Dynamic"></asp:RequiredFieldValidator></td>
        </tr>
        <tr>
            <td align="right">类　型：</td>
            <td><asp:DropDownList ID="ddlType" runat="server">
                    <asp:ListItem Value="新闻">新闻</asp:ListItem>
                    <asp:ListItem Value="公告">公告</asp:ListItem>
                </asp:DropDownList>
                重要性：<asp:DropDownList ID="ddlImportance" runat="server">
                    <asp:ListItem Value="一般">一般</asp:ListItem>
                    <asp:ListItem Value="重要">重要</asp:ListItem>
                </asp:DropDownList>
                <asp:CheckBox ID="cbComment" runat="server" Text="允许评论" /></td>
        </tr>
        <tr style="visibility:<%=isVisible%>">
            <td align="right"><asp:Label ID="lblSel" runat="server" Text="发送范围："></asp:Label></td>
            <td><input type="text" id="txtSendTo" name="txtSendTo" value="<%=SendToRealName%>" readonly="readonly" style="width:420px" />
                <input type="button" value="选择单位" onclick="SelectDept();" />
                <asp:TextBox ID="TextBox1" runat="server" style="display:none"></asp:TextBox></td>
        </tr>
        <tr>
            <td align="right" valign="top">内　容：</td>
            <td><SoldeBex:TALVADOR ID="txtContent" runat="server" /></td>
        </tr>
        <tr>
            <td align="right" valign="top">附　件：</td>
            <td><Upload:InputFile ID="FileAttach" runat="server" />
                <asp:Button ID="btnUploadAttFile" runat="server" Text="上传附件" CausesValidation="false" OnClick="btnUploadAttFile_Click" />
                <Upload:ProgressBar ID="pbProgressBar" runat="server" /><br />
                <asp:ListBox ID="listUp" runat="server" Rows="4" Width="300px" SelectionMode="Multiple"></asp:ListBox>
                <asp:Button ID="btnAttFileDel" runat="server" Text="删除附件" CausesValidation="false" OnClick="btnAttFileDel_Click" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btnSend" runat="server" Text="发 布" OnClick="btnSend_Click" />
                <asp:Button ID="btnModify" runat="server" Text="修 改" OnClick="btnModify_Click" /></td>
        </tr>
    </table>
    </form>
</body>
</html>
