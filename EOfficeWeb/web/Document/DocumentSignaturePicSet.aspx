<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentSignaturePic.aspx.cs" Inherits="Document_DocumentSignaturePicSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>设置签名图片</title>
</head>
<body style="font-size:12px">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table>
        <tr><td>用户：</td><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>签名图片：</td><td><input type="file" id="File1" runat="server" />（BMP，不大于1M；不选文件则删除签名）</td></tr>
        <tr><td colspan="2"><asp:Button ID="btnSubmint" runat="server" Text="确定" OnClick="btnSubmint_Click" />
            <a href="DocumentSignatureSet.aspx">返回</a></td></tr>
    </table>
    </form>
</body>
</html>
