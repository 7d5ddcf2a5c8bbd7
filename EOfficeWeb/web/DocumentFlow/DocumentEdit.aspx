<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentEdit.aspx.cs" Inherits="DocumentFlow_DocumentEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>拟稿编辑</title>
</head>
<body style="font-size:12px">
    <form id="webform" name="webform" method="post" action="DocumentSave.aspx?Action=1">
    <input type="hidden" name="RecordID" value="<%=mRecordID%>" />
    <input type="hidden" name="Template" value="<%=mTemplate%>" />
    <input type="hidden" name="FileType" value="<%=mFileType%>" />
    <input type="hidden" name="EditType" value="<%=mEditType%>" />
    <input type="hidden" name="HTMLPath" value="<%=mHTMLPath%>" />
    <table width="100%" border="1" cellspacing="0" cellpadding="3">
        <tr><td>主　题：</td><td><input type="text" name="Subject" size="50" value="<%=Server.HtmlEncode(mSubject)%>" /></td>
            <td>拟稿人：</td><td><input type="text" name="Author" value="<%=Server.HtmlEncode(mAuthor)%>" /></td></tr>
        <tr><td>主题词：</td><td><input type="text" name="Entitle" size="50" value="<%=Server.HtmlEncode(mEntitle)%>" /></td>
            <td>单　位：</td><td><input type="text" name="DepName" value="<%=Server.HtmlEncode(mDepName)%>" /></td></tr>
        <tr><td>日　期：</td><td colspan="3"><input type="text" name="FileDate" readonly="readonly" value="<%=mFileDate%>" /></td></tr>
        <tr><td colspan="4">
            <input type="button" value="套红(Word)" <%=mWord%> <%=mDisabled%> />
            <input type="button" value="套红(Excel)" <%=mExcel%> <%=mDisabled%> />
            <input type="submit" value="保存文档" />
            <input type="button" value="返回" onclick="location.href='NiGao.aspx'" />
        </td></tr>
        <tr><td colspan="4">
            <object id="WebOffice" width="100%" height="500" codebase="<%=mClientUrl%>">
                <param name="WebUrl" value="<%=mServerUrl%>" />
                <param name="RecordID" value="<%=mRecordID%>" />
                <param name="Template" value="<%=mTemplate%>" />
                <param name="FileName" value="<%=mFileName%>" />
                <param name="FileType" value="<%=mFileType%>" />
                <param name="EditType" value="<%=mEditType%>" />
                <param name="UserName" value="<%=mUserName%>" />
            </object>
        </td></tr>
    </table>
    </form>
</body>
</html>
