/*
 * Prepares the values an edit page hands to a client document control: the folder URL, the server
 * and control URLs, the document's record fields, and on/off flags for toolbar buttons. Page_Load
 * first sets four button fields from the current user's permissions. It then reads the query
 * parameters, fills defaults for missing ones and looks up the record by its ID. A found record
 * overrides the query values; otherwise a new record is started with a time-based ID. The stored
 * status then picks the edit type, which in turn sets the disabled flags.
 */
using System;
using EOffice.Common;

public class DocumentFlow_DocumentBanLi: EOffice.Web.BasePage
{
    #region 定义属性
    public string mSubject;           //编辑文档的日志时访问文档的标题
    public string mStatus;            //编辑文档表示类型：直接编辑start，起草draft，编辑edit，只读read
    public string mAuthor;            //当前用户的姓名
    public string mFileName;          //编辑文档的名称
    public string mFileDate;          //词当文档日月年的创建日期格式:YYYY-MM-DD (2002-05-06)
    public string mHTMLPath;          //词文档当前的Web存放路径：http://127.0.0.1/web/HTML/
    public string mEntitle;           
    public string mDepName;
    public string mDisabled;
    public string mHttpUrl;           //客户端URL前缀，例如：http://127.0.0.1/
    public string mScriptName;        //当前Script名
    public string mServerName;        //永中提交页ServerName
    public string mClientName;        //客户端的控件名
    public string mServerUrl;         //服务端程序URL路径
    public string mClientUrl;         //客户端控件下载路径
    public string mRecordID;           //关键字
    public string mTemplate;           //可为空白、模板文件名或套红模板文件名
    public string mFileType;          //文件类型.doc .xls
    public string mEditType;          //操作类型编辑:0不背景 1套红 2痕迹保留
    public string mUserName;          //痕迹用户名 区分手写批阅

    public string mWord;
    public string mExcel;
    /// <summary>
    /// Each of these holds "button" or "hidden", chosen in Page_Load from one permission check
    /// apiece.
    /// </summary>
    protected string jiaodui, hegao, shenhe, qianfa;
    private int userID;
    protected string henji;
    #endregion

    /// <summary>
    /// Hides the base Profile member with a cast of the context profile, so it works only when that
    /// profile is a DefaultProfile; any other profile type makes the cast throw.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // UserID and RealName are read only after this call.
        base.GetPartUserMes();
        userID=UserID;
        EOffice.AccountsBLL.User user=new EOffice.AccountsBLL.User();
        // The permission call's result is compared with the flag it asked about. Only an exact
        // match shows the button; any other return value hides it. The same test repeats for the
        // next three flags.
        if(user.GetUserPermission(userID,(int)Enums.DocumentFlow.AllowJiaoDui)!=(int)Enums.DocumentFlow.AllowJiaoDui)
        {
            jiaodui="hidden";
        }
        else
        {
            jiaodui="button";
        }		
        if(user.GetUserPermission(userID,(int)Enums.DocumentFlow.AllowHeGao)!=(int)Enums.DocumentFlow.AllowHeGao)
        {
            hegao="hidden";
        }
        else
        {
            hegao="button";
        }		
        if(user.GetUserPermission(userID,(int)Enums.DocumentFlow.AllowShenHe)!=(int)Enums.DocumentFlow.AllowShenHe)
        {
            shenhe="hidden";
        }
        else
        {
            shenhe="button";
        }		
        if(user.GetUserPermission(userID,(int)Enums.DocumentFlow.AllowQianFa)!=(int)Enums.DocumentFlow.AllowQianFa)
        {
            qianfa="hidden";
        }
        else
        {
            qianfa="button";
        }		



        //初始化属性值
        //打开exe的参数
        mHTMLPath="";
        mDisabled="";
        mScriptName="DocumentBanLi.aspx";                  //所在Aspx名
        mServerName="OfficeServer.aspx";
        mClientName="iWebOffice2003.ocx#version=5,6,0,4";
        //设置服务器端的URL   例如：http://127.0.0.1/iWebOffice2003Demo/
        mHttpUrl="http://"+Request.ServerVariables["HTTP_HOST"]+Request.ServerVariables["SCRIPT_NAME"];
        // Cuts the script name off the end by length alone, so the request path must end with
        // mScriptName. Removing its 18 characters leaves the folder URL with its trailing slash,
        // and the server and control URLs below are that folder plus a file name.
        mHttpUrl=mHttpUrl.Substring(0,mHttpUrl.Length - mScriptName.Length);
        mServerUrl=mHttpUrl+mServerName;
        mClientUrl=mHttpUrl+mClientName;

        //编辑文档的参数
        mRecordID=Request.QueryString["RecordID"]; 
        mTemplate=Request.QueryString["Template"];         //自订变量可自行增减
        mFileType=Request.QueryString["FileType"];		    //自订变量可自行增减
        mEditType=Request.QueryString["EditType"];          //自订变量可自行增减
        mUserName=Request.QueryString["UserName"];
        mEntitle=Request.QueryString["mEntitle"];
        mDepName=Request.QueryString["mDepName"];

        // Reads the raw FileType query value, before the .doc default below and before any stored
        // file type, so only an explicit .xls in the query hides this button.
        if (mFileType==".xls"){
           henji="hidden";
       }
        else{
            henji="button";
        }

        // Missing query values get defaults here. An empty record ID makes the lookup below find
        // no row, which starts a new document.
        if(mRecordID==null) 
        {
            mRecordID="";
        }
        if(mEditType==null) 
        {
            mEditType="2";
        }
        if(mFileType==null) 
        {
            mFileType=".doc";
        }
        if(mUserName==null) 
        {
            mUserName=RealName;
        }
        if(mTemplate==null) 
        {
            mTemplate="";
        }
        EOffice.EOfficeBLL.DocumentFlow df=new EOffice.EOfficeBLL.DocumentFlow();
        // At most one row is read, and the reader is closed after both branches.
        System.Data.SqlClient.SqlDataReader dr=df.GetDocumentByRecordID(mRecordID);

        if (dr.Read())
        {
            // A stored row wins over every query value, FileType, Entitle and DepName included.
            // The query EditType is kept and is changed only by the status checks below.
            mRecordID=dr["RecordID"].ToString();
            mTemplate=dr["Template"].ToString();
            mSubject=dr["Subject"].ToString();
            mAuthor=dr["Author"].ToString();
            mFileDate=dr["FileDate"].ToString();
            mStatus=dr["Status"].ToString();
            mFileType=dr["FileType"].ToString();
            mHTMLPath=dr["HTMLPath"].ToString();
            mEntitle=dr["Entitle"].ToString();
            mDepName=dr["DepName"].ToString();

        }
        else
        {
            // A new document gets a 14-digit ID made from the local time down to the second, in
            // year, month, day, hour, minute, second order.
            mRecordID=DateTime.Now.ToString("yyyyMMddHHmmss");    
            mTemplate=mTemplate;
            mSubject="请输入主题";
            mAuthor=mUserName;
            mFileDate=System.DateTime.Now.ToString();
            // Because of this status, the checks below give every new document edit type 1.
            mStatus="DERF";
            mFileType=mFileType;
            mHTMLPath="";
        }
        // The stored status then picks the edit type. For example, a record with status EDIT ends
        // with edit type 0 and so mDisabled "disabled", while DERF gives 1. Any other status, READ
        // included, keeps the query value or the default 2.
        dr.Close();
        //根据状态决定使用行方式
        if(mStatus.CompareTo("EDIT")==0)     //编辑
            mEditType="0";
        if(mStatus.CompareTo("READ")==0)     //浏览
            mEditType=mEditType;
        if(mStatus.CompareTo("DERF")==0)     //起草
            mEditType="1";
        //编辑文档不为套红编辑器 套红菜单等不能用
        if (mEditType.CompareTo("0")==0)
        {
            mDisabled="disabled";
        }
        else
        {
            mDisabled="";
        }

        // The client's file name is the record ID followed by the type, for example a 14-digit new
        // ID plus ".doc".
        mFileName=mRecordID+mFileType;              //文件名称变量
        //控制套红按钮的状态
        if(mFileType==".doc")
        {
            // Reached only for the exact string ".doc"; any other type, including an empty stored
            // value, enables the Excel button instead.
            mWord="";
            mExcel="disabled";
        }
        else
        {
            mWord="disabled";
            mExcel="";
        }
    }
}
