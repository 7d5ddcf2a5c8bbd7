/*
 * Saves a posted document form to the DocumentFlow table and then redirects according to the
 * Action query value. It first looks up the posted RecordID, then runs an UPDATE if a row exists
 * or an INSERT if not, always writing status "READ". Action "1" redirects to DocumentEdit.aspx and
 * "2" to DocumentBanLi.aspx. Action "3" also inserts a DocumentFlow_Status row, updates the file's
 * filestatus, and redirects to DocumentLocal.aspx. Any other Action ends with no redirect.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EOffice.EOfficeBLL;

public partial class DocumentFlow_DocumentSave : EOffice.Web.BasePage
{
    private EOffice.Common.ModuleSettings ms;
    /// <summary>
    /// One connection serves both the save and the Action "3" writes, and it is opened and closed
    /// separately for each.
    /// </summary>
    private SqlConnection conn;

    private string mRecordID = "";
    private string mTemplate = "";
    private string mSubject = "";
    private string mAuthor = "";
    private string mFileDate = "";
    private string mFileType = "";
    private string mHTMLPath = "";
    private string mStatus = "";
    private string mEntitle = "";
    private string mDepName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        string strcnn = ConfigurationManager.AppSettings["SQLConnString"];
        conn = new SqlConnection(strcnn);
        mRecordID = Request.Form["RecordID"];
        mTemplate = Request.Form["Template"];
        mSubject = Request.Form["Subject"];
        mAuthor = Request.Form["Author"];
        mFileDate = Request.Form["FileDate"];
        mFileType = Request.Form["FileType"];
        mHTMLPath = Request.Form["HTMLPath"];
        mEntitle = Request.Form["Entitle"];
        mDepName = Request.Form["DepName"];
        // Every save stores "READ". When DocumentEdit reloads the record, it therefore keeps the
        // edit type from its query string. The Action "1" redirect passes no EditType, so the
        // editor reopens as editable.
        mStatus = "READ";
        string str = "SELECT RecordID from  DocumentFlow Where RecordID=@RecordID";
        conn.Open();
        try
        {
        SqlCommand Cmd = new SqlCommand(str, conn);
        Cmd.Parameters.Add(new SqlParameter("@RecordID", SqlDbType.VarChar, 16));
        // A missing RecordID is looked up as an empty string.
        Cmd.Parameters["@RecordID"].Value = mRecordID ?? "";
        SqlDataReader Dr = Cmd.ExecuteReader();
        if (Dr.Read())
        {
            string sqlUpdate = "update DocumentFlow set RecordID=@RecordID,Template=@Template,Subject=@Subject,Author=@Author,FileDate=@FileDate,FileType=@FileType,HtmlPath=@HtmlPath,Status=@Status,Entitle=@Entitle,DepName=@DepName where RecordID=@RecordID";
            Cmd = new SqlCommand(sqlUpdate, conn);
        }
        else
        {
            string sqlInsert = "insert into DocumentFlow (RecordID,Template,Subject,Author,FileDate,FileType,HtmlPath,Status,Entitle,DepName) values (@RecordID,@Template,@Subject,@Author,@FileDate,@FileType,@HtmlPath,@Status,@Entitle,@DepName)";
            Cmd = new SqlCommand(sqlInsert, conn);
        }
        // The reader must be closed before the next command runs on the same connection. Without
        // multiple active result sets, SqlConnection allows only one open reader.
        Dr.Close();
        // Both statements use the same parameter names, so one list serves the UPDATE and the
        // INSERT. The UPDATE matches on the same @RecordID it sets, so the key never changes.
        Cmd.Parameters.Add(new SqlParameter("@RecordID", SqlDbType.VarChar, 16));
        Cmd.Parameters["@RecordID"].Value = mRecordID;
        Cmd.Parameters.Add(new SqlParameter("@Template", SqlDbType.VarChar, 16));
        Cmd.Parameters["@Template"].Value = mTemplate;
        Cmd.Parameters.Add(new SqlParameter("@Subject", SqlDbType.VarChar, 32));
        Cmd.Parameters["@Subject"].Value = mSubject;
        Cmd.Parameters.Add(new SqlParameter("@Author", SqlDbType.VarChar, 32));
        Cmd.Parameters["@Author"].Value = mAuthor;
        Cmd.Parameters.Add(new SqlParameter("@FileDate", SqlDbType.DateTime));
        // FileDate is posted as text and converted to DateTime when the command runs. Text that
        // does not convert makes ExecuteNonQuery throw, and no redirect follows.
        Cmd.Parameters["@FileDate"].Value = mFileDate;
        Cmd.Parameters.Add(new SqlParameter("@FileType", SqlDbType.VarChar, 4));
        Cmd.Parameters["@FileType"].Value = mFileType;
        Cmd.Parameters.Add(new SqlParameter("@HtmlPath", SqlDbType.VarChar, 64));
        Cmd.Parameters["@HtmlPath"].Value = mHTMLPath;
        Cmd.Parameters.Add(new SqlParameter("@Status", SqlDbType.VarChar, 64));
        Cmd.Parameters["@Status"].Value = mStatus;
        Cmd.Parameters.Add(new SqlParameter("@Entitle", SqlDbType.VarChar, 200));
        Cmd.Parameters["@Entitle"].Value = mEntitle;
        Cmd.Parameters.Add(new SqlParameter("@DepName", SqlDbType.VarChar, 50));
        Cmd.Parameters["@DepName"].Value = mDepName;
        Cmd.ExecuteNonQuery();
        }
        finally
        {
            // Runs even when a command throws, and the exception still propagates.
            conn.Close();
        }
        // Action comes from the query string, while the document fields come from the posted form.
        string str1 = Request.QueryString["Action"];
        switch (str1)
        {
            case "1":
                Response.Redirect("DocumentEdit.aspx?RecordID=" + mRecordID + "" +
                "&mSubject=" + mSubject + "" +
                "&mEntitle=" + mEntitle + "" +
                "&mDepName=" + mDepName + "" +
                "&mUserName=" + mAuthor + "");
                break;
            case "2":
                Response.Redirect("DocumentBanLi.aspx?RecordID=" + mRecordID + "" +
                "&mSubject=" + mSubject + "" +
                "&mEntitle=" + mEntitle + "" +
                "&mDepName=" + mDepName + "" +
                "&mUserName=" + mAuthor + "");
                break;
            case "3":
                GetPartUserMes();
                // The current user is recorded as both sender and receiver of this status row.
                int userID = UserID;
                //以下把文件发送情况记入数据库

                //往DocumentFlow_Status表中记入跟该文件关联的信息
                conn.Open();
                string sqlInsert11 = "insert into DocumentFlow_Status (RecordID,SendUserId,ReceiveUserId,SendDate,Status,Step,WhichBox) values (@RecordID,@SendUserID,@ReceiveUserID,@SendDate,@Status,@Step,@WhichBox)";
                SqlCommand Cmd11 = new SqlCommand(sqlInsert11, conn);
                Cmd11.Parameters.Add(new SqlParameter("@RecordID", SqlDbType.VarChar, 16));
                Cmd11.Parameters["@RecordID"].Value = mRecordID;
                Cmd11.Parameters.Add(new SqlParameter("@SendUserID", SqlDbType.Int, 4));
                Cmd11.Parameters["@SendUserID"].Value = userID;
                Cmd11.Parameters.Add(new SqlParameter("@ReceiveUserID", SqlDbType.Int, 4));
                Cmd11.Parameters["@ReceiveUserID"].Value = userID;
                Cmd11.Parameters.Add(new SqlParameter("@SendDate", SqlDbType.DateTime, 8));
                Cmd11.Parameters["@SendDate"].Value = DateTime.Now;
                Cmd11.Parameters.Add(new SqlParameter("@Status", SqlDbType.Char, 2));
                Cmd11.Parameters["@Status"].Value = '0';
                Cmd11.Parameters.Add(new SqlParameter("@Step", SqlDbType.Int, 4));
                Cmd11.Parameters["@Step"].Value = 0;
                Cmd11.Parameters.Add(new SqlParameter("@WhichBox", SqlDbType.Char, 2));
                Cmd11.Parameters["@WhichBox"].Value = '2';
                Cmd11.ExecuteNonQuery();

                // This sets the filestatus column, which is separate from the Status column
                // written by the save above.
                string strUpdate11 = "update DocumentFlow set filestatus='2' where recordid=@RecordID";
                SqlCommand Cmd13 = new SqlCommand(strUpdate11, conn);
                Cmd13.Parameters.Add(new SqlParameter("@RecordID", SqlDbType.VarChar, 16));
                Cmd13.Parameters["@RecordID"].Value = mRecordID ?? "";
                Cmd13.ExecuteNonQuery();

                conn.Close();
                Response.Redirect("DocumentLocal.aspx?RecordID=" + mRecordID + "" +
                    "&mSubject=" + mSubject + "" +
                    "&mEntitle=" + mEntitle + "" +
                    "&mUnits=" + mDepName + "" +
                    "&mUserName=" + mAuthor + "");
                break;

        }
    }
}
