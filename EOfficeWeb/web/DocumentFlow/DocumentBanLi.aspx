<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFlow_DocumentBanLi.aspx.cs" Inherits="DocumentFlow_DocumentBanLi" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>公文办理</title>
</head>
<body style="font-size:12px">
    <form id="webform" name="webform" method="post" action="DocumentSave.aspx?Action=2">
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
            <input type="<%=jiaodui%>" value="校对" onclick="window.open('DocumentTansact.aspx?stype=校对&RecordID=<%=mRecordID%>')" />
            <input type="<%=hegao%>" value="核稿" onclick="window.open('DocumentTansact.aspx?stype=核稿&RecordID=<%=mRecordID%>')" />
            <input type="<%=shenhe%>" value="审核" onclick="window.open('DocumentTansact.aspx?stype=审核&RecordID=<%=mRecordID%>')" />
            <input type="<%=qianfa%>" value="签发" onclick="window.open('DocumentTansact.aspx?stype=签发&RecordID=<%=mRecordID%>')" />
            <input type="<%=henji%>" value="显示痕迹" />
            <input type="button" value="套红(Word)" <%=mWord%> <%=mDisabled%> />
            <input type="button" value="套红(Excel)" <%=mExcel%> <%=mDisabled%> />
            <input type="submit" value="保存文档" />
            <input type="button" value="关闭" onclick="window.close()" />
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
