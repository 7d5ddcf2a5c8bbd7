/*
 * Loads an existing document record, or prepares a new one, and sets the public fields that drive
 * the editor. Query-string values and defaults come first. A row found by GetDocumentByRecordID
 * then overwrites all stored fields. Otherwise a new id is made from the current time and the
 * status is set to "DERF". The status then decides the edit type, and the edit type decides
 * mDisabled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;

public partial class DocumentFlow_DocumentEdit : EOffice.Web.BasePage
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
        GetPartUserMes();
        //设置路径
        mHTMLPath = "";
        mDisabled = "";
        mScriptName = "DocumentEdit.aspx";                                       //脚本名称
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
        // Without an EditType the page defaults to editable. The status check below can still
        // override this.
        if (mEditType == null) mEditType = "1";
        if (mFileType == null) mFileType = ".doc";
        if (mUserName == null) mUserName = "EOffice";
        if (string.IsNullOrEmpty(mDepName))
        {
            // Falls back to the logged-in user's units when no department is given. A stored row's
            // DepName replaces this value anyway.
            mDepName = this.Units;
        }
        if (mTemplate == null) mTemplate = "";
        DocumentFlow df = new DocumentFlow();
        SqlDataReader Dr = df.GetDocumentByRecordID(mRecordID);
        //读取相应的RECORDID，如果有，则表明是修改报存，否则则建新文件保存
        if (Dr.Read()) //修改
        {
            mRecordID = Dr["RecordID"].ToString();
            mTemplate = Dr["Template"].ToString();
            mSubject = Dr["Subject"].ToString();
            mAuthor = Dr["Author"].ToString();
            mFileDate = Dr["FileDate"].ToString();
            mStatus = Dr["Status"].ToString();
            mFileType = Dr["FileType"].ToString();
            mHTMLPath = Dr["HTMLPath"].ToString();
            mEntitle = Dr["Entitle"].ToString();
            mDepName = Dr["DepName"].ToString();
        }
        else  //添加
        {
            DateTime dtNow = DateTime.Now;
            // This gives a 14-digit id in the form yyyyMMddHHmmss, which fits the 16-character
            // RecordID parameter in DocumentSave. Two new documents started in the same second get
            // the same id.
            mRecordID = dtNow.ToString("yyyyMMddHHmmss");
            mTemplate = mTemplate;
            mSubject = "请输入主题";
            mAuthor = mUserName;
            mFileDate = DateTime.Now.ToString();
            mStatus = "DERF";
            mFileType = mFileType;
            mHTMLPath = "";
        }
        Dr.Close();
        //判断该文档是否只可读，edit，相当于编辑状态，read相当于只读状态，DERF相当于没保存二进制内容状态
        if (mStatus.CompareTo("EDIT") == 0) mEditType="0";
        if (mStatus.CompareTo("READ") == 0) mEditType=mEditType;
        if (mStatus.CompareTo("DERF") == 0) mEditType = "1";
        //判断已编辑设置编辑标记
        if (mEditType.CompareTo("0") == 0)
        {
            mDisabled = "disabled";
        }
        else
        {
            mDisabled = "";
        }
        mFileName = mRecordID + mFileType;

        // For a new file the type is the query value, so NiGao's ".xls" button enables the Excel
        // option. For a stored file it is the row's FileType.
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
