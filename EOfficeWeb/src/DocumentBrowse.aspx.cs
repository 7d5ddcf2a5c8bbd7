/*
 * Fills public string fields that set up a document viewer in read-only mode. It builds the
 * application's base URL from the request host and script path, then appends the server handler
 * and client control names to it. The record id, file type, template and user name come from the
 * query string, with defaults. The edit type is forced to "0" and mDisabled to "disabled",
 * whatever the query string holds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;

public partial class DocumentFlow_DocumentBrowse : EOffice.Web.BasePage
{
    public string mSubject;              //文件主题，公共类型，简称主题
    public string mStatus;             //文件状态，保留类型
    public string mAuthor;             //文件操作者
    public string mFileName;
    public string mFileDate;             //文件操作日期
    public string mHTMLPath;

    public string mEntitle;
    public string mDepName;

    public string mDisabled;
    public string mHttpUrl;
    public string mScriptName;
    public string mServerName;
    public string mClientName;
    public string mServerUrl;
    public string mClientUrl;

    public string mRecordID;
    public string mTemplate;
    public string mFileType;
    public string mEditType;
    public string mUserName;

    public string mWord;
    public string mExcel;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        //设置路径
        mHTMLPath = "";
        mDisabled = "";
        mScriptName = "DocumentBrowse.aspx";                                       //脚本名称
        mServerName = "OfficeServer.aspx";                                       //服务器端程序名称
        mClientName = "iWebOffice2003.ocx#version=5,6,0,4";
        mHttpUrl = "http://" + Request.ServerVariables["HTTP_HOST"] + Request.ServerVariables["SCRIPT_NAME"];           //服务器地址
        mHttpUrl = mHttpUrl.Substring(0, mHttpUrl.Length - mScriptName.Length);                                         //获取虚拟目录
        mServerUrl = mHttpUrl + mServerName;                                                                            //文档服务器端程序地址
        mClientUrl = mHttpUrl + mClientName;
        mRecordID = Request.QueryString["RecordID"];
        mTemplate = Request.QueryString["Template"];
        mFileType = Request.QueryString["FileType"];
        mEditType = Request.QueryString["EditType"];
        mUserName = Request.QueryString["UserName"];

        mEntitle = Request.QueryString["mEntitle"];
        mDepName = Request.QueryString["mDepName"];

        if (mRecordID == null) mRecordID = "";
        // A query-string EditType is read above but is always replaced here, so this page never
        // opens a document as editable.
        mEditType = "0";
        if (mFileType == null) mFileType = ".doc";
        if (mUserName == null) mUserName = "EOffice";
        if (mTemplate == null) mTemplate = "";

        mDisabled = "disabled";
        // The file name is the record id plus the extension. For example, "123" and ".doc" give
        // "123.doc", and with no RecordID it is just ".doc".
        mFileName = mRecordID + mFileType;
        
        // Only exactly ".doc" enables the Word option. Any other value, such as ".xls", enables
        // the Excel option instead.
        if (mFileType == ".doc")
        {
            mWord = "";
            mExcel = "disabled";
        }
        else
        {
            mWord = "disabled";
            mExcel = "";
        }
    }
}
