/*
 * Business-layer facade over the IDocument data access object for a document approval system. It
 * covers document styles and their field descriptions, drafts and attachments, posting and
 * countersigning, approval flows and their steps, flow delegation, style types, signature
 * pictures, seals and supervision links. Most methods build a fresh EOfficeDAL.Document from the
 * connection string read in the constructor, then either forward their arguments or compose T-SQL
 * text for execSqlReturnDs, execSqlReturnDr or execSqlReturnInt. Several void Get... methods copy
 * the first matching row into private fields that the properties expose, and UpdateFloeDescription
 * and InsertDocumentFlowStep read those fields back, so those fields must be loaded or set first.
 * Methods that return a SqlDataReader hand the caller an open reader to close; caller-supplied
 * strings spliced into SQL pass through SqlEscape, while integer IDs are concatenated directly.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeDAL;
using EOffice.IEOfficeDAL;

namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// Several methods pass data to one another through the private fields below, so an instance's
    /// property values reflect whichever load method last ran on it, or the last values set through
    /// the properties.
    /// </summary>
    public class Document: BizObject
    {
        /// <summary>
        /// Connection string given to every EOfficeDAL.Document created in this class; set once by
        /// the constructor.
        /// </summary>
        private string ConnStr;
        /// <summary>
        /// Flow description state: filled by GetFlowDescription(int) or through the Title, Units,
        /// UserIDs and SType properties, and written back by UpdateFloeDescription.
        /// </summary>
        private string title;
        private string userIDs;
        private string units;
        private string sType;
        /// <summary>
        /// Flow step state: filled by GetDocumentFlowStepMes or GetFlowStepMesByStepID, or through
        /// the properties, and consumed by InsertDocumentFlowStep.
        /// </summary>
        private int descriptionID;
        private string description;
        private int step;
        private string receiverIDs;
        private byte isEnd;
        /// <summary>
        /// Delegation state loaded by GetDelegateMesByDelegateID; status holds the Status column's
        /// text, which SetDelegateStatusByDelegateID toggles.
        /// </summary>
        private int flowID;
        private int receiverID;
        private int delegateUserID;
        private DateTime beginDate;
        private DateTime endDate;
        private string status;
        /// <summary>
        /// Style type state: GetStyleType(int) fills styleType and styleTypeUnits, while
        /// styleTypeID is only reachable through its property.
        /// </summary>
        private int styleTypeID;
        private string styleType;
        private string styleTypeUnits;
        /// <summary>
        /// Signature settings row loaded by GetSignaturePic.
        /// </summary>
        private int userSetID;
        private int signatureUserID;
        private byte[] signaturePic;
        private string userSetPwd;
        /// <summary>
        /// Unit seal row loaded by GetUnitsSealBySealIDRetVoid.
        /// </summary>
        private string sealUnits;
        private string sealName;
        private byte[] sealImg;
        /// <summary>
        /// User-to-seal link row loaded by GetUserSealRetVoid.
        /// </summary>
        private int userSealUserID;
        private int userSealSealID;
        private string userSealPwd;

        /// <summary>
        /// Reads the SQLConnString app setting; if the key is absent, ConnStr is null and that null
        /// is what each DAL object receives.
        /// </summary>
        public Document()
        {
            ConnStr=System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];
        }

        /// <summary>
        /// Logs the given text through Error.Log with a fixed suffix appended; the catch blocks
        /// below call it so a failure is recorded and the method falls through to its default
        /// return value.
        /// </summary>
        public void SetError(string ex)
        {
            Error err = new Error();
            err.Log(ex.ToString() + "/n/r");
         }

        /// <summary>
        /// Doubles every single quote so a value stays inside a quoted T-SQL literal, e.g. a'b
        /// becomes a''b. Null passes through unchanged, and string concatenation then renders it as
        /// nothing, so a null search term yields LIKE '%%'.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 文档样式操作

        /// <summary>
        /// Thin pass-through that returns the DAL's open reader; the caller must read and close it.
        /// </summary>
        public SqlDataReader GetStyle(int styleID, string units, string sel)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetStyle(styleID, units, sel);
        }

        /// <summary>
        /// Forwards every style field to the DAL and returns its integer result unchanged.
        /// </summary>
        public int AddStyle(string styleName, string styleRemark, string teamplate, string fileVisualPath, string units, string isShare, int flowIDAttach, int styleTypeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.AddStyle(styleName, styleRemark, teamplate, fileVisualPath, units, isShare, flowIDAttach, styleTypeID);
        }

        /// <summary>
        /// Same argument set as AddStyle plus the styleID of the row to change, minus isShare;
        /// sharing is changed only through SetStyleShare.
        /// </summary>
        public int UpdateStyle(int styleID, string styleName, string styleRemark, string teamplate, string fileVisualPath, string units, int flowIDAttach,int styleTypeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.UpdateStyle(styleID, styleName, styleRemark, teamplate, fileVisualPath, units, flowIDAttach, styleTypeID);
        }

        public int DeleteStyle(int styleID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.DeleteStyle(styleID);

        }

        /// <summary>
        /// Toggles a style's IsShare flag between the text values "0" and "1" and returns the DAL's
        /// result for the update.
        /// </summary>
        public int SetStyleShare(int styleID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            //获取数据
            SqlDataReader dr = iDao.GetStyleIsShare(styleID);
            // Defaults to "0", so when no row comes back the method still calls SetStyleShare with
            // "1".
            string isShare = "0";
            int retVal = 0;
            try
            {
                // Only the first row is read; the string cast throws if IsShare is NULL or not
                // text, and the finally block still closes the reader.
                if (dr.Read())
                {
                    isShare = (string)dr["IsShare"];
                }
            }
            finally
            {
                // The reader is closed before either update call, so the update never runs while
                // this reader is still open.
                dr.Close();
            }
            // Any value other than "0" or "1" matches no case, so nothing is written and 0 is
            // returned.
            switch (isShare)
            {
                case "0":
                    retVal = iDao.SetStyleShare(styleID, "1");
                    break;
                case "1":
                    retVal = iDao.SetStyleShare(styleID, "0");
                    break;
            }

            return retVal;
        }

        #endregion

        #region 文档样式描述文件操作

        /// <summary>
        /// Returns an open reader over the field descriptions of one style; the caller closes it.
        /// </summary>
        public SqlDataReader GetStyleDescription(int styleID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetStyleDescription(styleID);
        }

        /// <summary>
        /// Returns an open reader for a single description row; the caller closes it.
        /// </summary>
        public SqlDataReader GetDescription(int descriptionID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetDescription(descriptionID);
        }

        /// <summary>
        /// Adds one field description to a style; layout numbers such as height, width and position
        /// are forwarded as given, with no range check here.
        /// </summary>
        public int AddStyleDescription(int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.AddStyleDescription(styleID, fieldName, fieldDescription, judged, multiLine, height, width, position, example);
        }

        /// <summary>
        /// Same fields as AddStyleDescription, keyed by descriptionID, forwarded unchanged.
        /// </summary>
        public int UpdateStyleDescription(int descriptionID,int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.UpdateStyleDescription(descriptionID,styleID, fieldName, fieldDescription, judged, multiLine, height, width, position, example);
        }

        public int DeleteStyleDescription(int descriptionID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.DeleteStyleDescription(descriptionID);
        }

        #endregion

        #region 起草文档操作

        /// <summary>
        /// Returns an open reader over the document's attachments; the caller closes it.
        /// </summary>
        public SqlDataReader GetDocumentAttach(int docID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetDocumentAttach(docID);
        }

        /// <summary>
        /// 删除草稿
        /// </summary>
        /// <param name="userID">当前用户ID</param>
        /// <param name="docID">文档ID</param>
        public int DeleteDraft(int userID, int docID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.DeleteDraft(userID, docID);
        }

        /// <summary>
        /// Unpacks the DocAttachFile into separate DAL arguments; FileAddedDate goes through
        /// Convert.ToDateTime, so it must hold something that converts to a date or the call throws
        /// before the DAL is reached.
        /// </summary>
        public int AddAttach(int docID, EOffice.EOfficeBLL.DocAttachFile att)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.AddAttach(docID, att.FileName, att.FileSize, att.FileAttribute, att.FileVisualPath, att.FileAuthor, att.FileCatlog, Convert.ToDateTime(att.FileAddedDate));
        }

        /// <summary>
        /// The SQL argument is text built by the caller and passed on as is, together with the two
        /// image byte arrays; the DAL's integer result is returned unchanged.
        /// </summary>
        public int AddDocument(int userID, int styleID, string SQL, byte[] privateSeal, byte[] publicSeal)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.AddDocument(userID, styleID, SQL, privateSeal, publicSeal);
        }

        /// <summary>
        /// Runs a caller-built update statement through the DAL unchanged; no escaping is applied
        /// here.
        /// </summary>
        public int UpdateDocument(string mySql)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.UpdateDocument(mySql);
        }
        /// <summary>
        /// 获取附件文件路径
        /// </summary>
        /// <param name="docID">附件ID</param>
        /// <returns>附件文件路径</returns>
        public string GetAttachFileVisualPath(int docID)
        {
            // Returns the DAL's path string for the given ID unchanged.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.GetAttachFileVisualPath(docID);
        }
        
        public int DeleteAttach(int docID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's result for the delete unchanged.
            return iDao.DeleteAttach(docID);
        }
        #endregion

        #region 我的文件夹操作
        /// <summary>
        /// 浏览公文
        /// </summary>
        /// <param name="docID">公文ID</param>
        public DataTable GetDocumentInfo(int docID)
        {
            // The DAL reader is turned into a DataTable by DbTools.ConvertDataReaderToDataTable,
            // so the caller receives detached rows instead of an open reader.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            
            SqlDataReader dr = iDao.GetDocumentInfo(docID);
           
            return DbTools.ConvertDataReaderToDataTable(dr);
        }
        /// <summary>
        /// 获得草稿箱的内容
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>返回数据集</returns>
        public DataSet GetDraftList(int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Returns the DAL's DataSet for the user's drafts unchanged.
            return iDao.GetDraftList(userID);
        }

        /// <summary>
        /// 发布文档
        /// </summary>
        /// <param name="docID">文档ID</param>
        /// <param name="sendUserID">发送者ID</param>
        /// <param name="receiveUserID">接收ID</param>
        /// <param name="step">步骤</param>
        /// <param name="status">状态</param>
        public int PostDocument(int docID, int sendUserID, int receiveUserID, int step, int status, DateTime docExpireDate)
        {
            // Forwards one posting of a document from sender to receiver at the given step, with
            // its status and expiry date, and returns the DAL's result.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.PostDocument(docID, sendUserID, receiveUserID, step, status, docExpireDate);
        }

        public DataSet GetMyDocument(int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Unfiltered list of the user's documents; GetMyDelegateMes also clones its schema to
            // start a merged result.
            return iDao.GetMyDocument(userID);
        }

        /// <summary>
        /// Builds the search SQL for documents the user built. It joins users, files, style details
        /// and style list, keeps rows where isrunning is non-zero, and appends optional clauses for
        /// status, title, date range and style name.
        /// </summary>
        public DataSet GetMyDocumentBySearch(int userID, string title, string status, string beginDate, string endDate, string stype)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // The end date moves forward one day so rows added at any time on the requested end
            // day still satisfy Doc_Added_Date <= the bound; a day D becomes D+1 in the current
            // culture's short date format. Unparsable text makes Convert.ToDateTime throw.
            if (!string.IsNullOrEmpty(endDate))
            {
                DateTime dtendDate = Convert.ToDateTime(endDate);
                endDate = dtendDate.AddDays(1).ToShortDateString();
            }

            // The CASE turns doc_status 0 to 3 into display labels, with 2 and 3 sharing one
            // label, so callers filter and display by text rather than code.
            string strsql = "SELECT c.a AS title,d.Style_Name AS type,a.realname,b.doc_id,CONVERT(varchar(10),b.Doc_Added_Date,120) AS AddedDate,(CASE b.doc_status WHEN 0 then '未签' WHEN 1 then '会签中'  WHEN 2 then '已办结' WHEN 3 then '已办结' END) AS status,b.styleid,c.doc_id as flowid "
              + " FROM Accounts_Users a,Document_File b,Document_StyleDetails c,Document_StyleList d WHERE a.userid =" + userID + " and  b.doc_builder_id =" + userID
              + " and  c.doc_id = b.doc_id and  d.Style_ID = b.StyleID and  b.isrunning <>0";
            // The status filter matches the same labels the CASE produces; 已办结 covers both codes 2
            // and 3. Any other value, null included, adds no filter.
            switch (status)
            {
                case "未签":
                    strsql = strsql + " and b.doc_status=0";
                    break;
                case "会签中":
                    strsql = strsql + " and b.doc_status=1";
                    break;
                case "已办结":
                    strsql = strsql + " and ((b.doc_status=2) or (b.doc_status=3))";
                    break;
            }
            // string.Compare(null, "") is non-zero, so a null title also adds this clause, which
            // then becomes LIKE '%%'.
            if (!(string.Compare(title, "") == 0))
            {
                strsql = strsql + " and c.a like '%" + SqlEscape(title) + "%'";
            }
            // The range clause is added when at least one of beginDate and endDate is non-empty;
            // both bounds are inserted as quoted text for SQL Server to compare.
            if (!((string.Compare(beginDate, "") == 0) && (string.Compare(endDate, "") == 0)))
            {
                strsql = strsql + " and (Doc_Added_Date>='" + SqlEscape(beginDate) + "') AND (Doc_Added_Date<='" + SqlEscape(endDate) + "')";
            }
            // Unlike title, stype is tested with IsNullOrEmpty, so both null and empty skip the
            // style-name filter.
            if (!string.IsNullOrEmpty(stype))
            {
                strsql = strsql + " and d.Style_Name='" + SqlEscape(stype) + "'";
            }
            return iDao.GetMyDocumentBySearch(strsql);
        }

        /// <summary>
        /// Searches Document_Status rows the user received whose Status is non-zero, joined to
        /// file, details and style list; the sender and writer names come from correlated
        /// subqueries on Accounts_Users.
        /// </summary>
        public DataSet GetFinishedWorkBySearch(int userID, string title, string status, string beginDate, string endDate)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string strsql = "SELECT c.a AS title,d.Style_Name AS type,(SELECT RealName FROM Accounts_Users WHERE UserID=e.SendUserID) AS SenderName,b.Doc_ID,CONVERT(varchar(10),b.Doc_Added_Date,120) AS AddedDate,(SELECT RealName FROM Accounts_Users WHERE UserID = b.Doc_Builder_ID) AS WriterName,b.StyleID,(CASE e.Status  WHEN 0 then '待签' WHEN 1 then '会签中'  WHEN 2 then '已办结' WHEN 3  then '已办结' END) AS Status,e.DocExprieDate,e.[id] as flowid "
               + " FROM Document_File b,Document_StyleDetails  c,Document_StyleList d,Document_Status e WHERE e.ReceiveUserID = " + userID + " and e.Status<>0 and c.Doc_ID = e.DocID and b.Doc_ID = e.DocID and  d.Style_ID = b.StyleID";
            // Only the two later labels filter, and they test the file's doc_status rather than
            // the e.Status shown by the CASE; any other value adds nothing.
            switch (status)
            {
                case "会签中":
                    strsql = strsql + " and b.doc_status=1";
                    break;
                case "已办结":
                    strsql = strsql + " and ((b.doc_status=2) or (b.doc_status=3))";
                    break;
            }
            if (!(string.Compare(title, "") == 0))
            {
                strsql = strsql + " and c.a like '%" + SqlEscape(title) + "%'";
            }
            // Same range rule as GetMyDocumentBySearch, but endDate is used exactly as passed,
            // with no one-day shift.
            if (!((string.Compare(beginDate, "") == 0) && (string.Compare(endDate, "") == 0)))
            {
                strsql = strsql + " and (Doc_Added_Date>='" + SqlEscape(beginDate) + "') AND (Doc_Added_Date<='" + SqlEscape(endDate) + "')";
            }
            // The composed text is executed through the same DAL method that GetMyDocumentBySearch
            // uses.
            return iDao.GetMyDocumentBySearch(strsql);
        }

        /// <summary>
        /// 判断该步骤处于待签且未转交之后或待签状态的人数是否大于该阶段人数-1
        /// </summary>
        /// <param name="docID">文档ID</param>
        /// <param name="stepID">步骤名称</param>
        public SqlDataReader GetIsDocumentFinished(int docID, int stepID)
        {
            // Returns an open reader for the document and step; the caller closes it.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetIsDocumentFinished(docID, stepID);
        }

        /// <summary>
        /// 判断文档最大步骤
        /// </summary>
        /// <param name="docID">文档ID</param>
        public int GetDocumentMaxStep(int docID)
        {
            // Returns the DAL's highest step number for the document unchanged.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetDocumentMaxStep(docID);
        }

        /// <summary>
        /// 通过文档发布状态获取日志人数
        /// </summary>
        /// <param name="docID">文档ID</param>
        /// <param name="stepID">步骤名称</param>
        public int GetStaffNum(int docID, int stepID)
        {
            // Returns the DAL's staff count for the document step unchanged.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetStaffNum(docID, stepID);
        }

        /// <summary>
        /// 判断文档状态为1的数量，如果为0，则将文档状态设置为2；否则为1.
        /// </summary>
        /// <param name="docID">文档ID</param>
        /// <param name="stepID">步骤名称</param>
        public int GetSingnatureNum(int docID, int stepID)
        {
            // Returns the DAL's count for the document step unchanged.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetSingnatureNum(docID, stepID);
        }

        /// <summary>
        /// Returns an open reader for the document step with sel forwarded as given; the caller
        /// closes it.
        /// </summary>
        public SqlDataReader GetSingnatureMes(int docID, int stepID, byte sel)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetSingnatureMes(docID, stepID, sel);
        }

        #endregion

        #region 公文查看事后事先批示操作

        /// <summary>
        /// 判断Holiday_List表中当前登陆用户是否已经属于事前批示状态，如果有显示按钮。
        /// </summary>
        /// <param name="userID">当前登陆且是发文起草人的用户</param>
        /// <param name="type">请假类型：‘事先’或‘事后’</param>
        /// <returns>返回Holiday_List是否有当前登陆的数据</returns>
        public bool IsHaveHolidayList(int userID, byte type)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards the user and the byte type, returning the DAL's boolean unchanged.
            return iDao.isHaveHolidayList(userID, type);
        }

        public DataSet GetMyDocumentFromOthers(int userID, byte type)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Returns the DAL's DataSet for the user and type; GetMyDelegateMes filters it by
            // FlowIDAttach.
            return iDao.GetMyDocumentFromOthers(userID, type);
        }

        /// <summary>
        /// type is a char here, while the related holiday methods take a byte; it is forwarded
        /// unchanged.
        /// </summary>
        public DataSet GetHolidayDetails(int userID, char type)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.GetHolidayDetails(userID, type);
        }

        /// <summary>
        /// 具体“事后”“事先”的同意方法
        /// </summary>
        /// <param name="typeID">批示类型主键</param>
        /// <param name="units">单位</param>//用于判断是否为部长
        /// <returns>返回是否为部长操作成功</returns>
        public bool HolidayAgree(int typeID, string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards the type key and units and returns the DAL's boolean unchanged.
            return iDao.HolidayAgree(typeID, units);
        }

        /// <summary>
        /// 不同意判断方法
        /// </summary>
        /// <param name="typeID">批示类型主键</param>
        /// <returns>不同意操作是否成功</returns>
        public int HolidayDissent(int typeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Returns the DAL's integer result for the type key unchanged.
            return iDao.HolidayDissent(typeID);
        }

        /// <summary>
        /// 判断是否为签字人
        /// </summary>
        /// <param name="userID">当前登陆用户</param>
        /// <param name="docID">文档ID</param>
        /// <param name="step">步骤</param>
        /// <returns>true为是签字人，待签状态为1</returns>
        public bool IsSingnature(int userID, int docID, int step)
        {
            // Reads only the first row for this user, document and step; the result is true only
            // when Status converts to the text "1". No row, a NULL Status (which converts to an
            // empty string) or any other value gives false.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            SqlDataReader statusDr = iDao.IsSingnature(userID, docID, step);
            bool isValue = false;
            try
            {
                if (statusDr.Read())
                {
                    switch (Convert.ToString(statusDr["Status"]))
                    {
                        case "1":
                            isValue = true;
                            break;
                        default:
                            isValue = false;
                            break;
                    }
                }
            }
            finally
            {
                // The finally block closes the reader even when the read or conversion throws.
                statusDr.Close();
            }
            return isValue;
        }

        /// <summary>
        /// 任务批示--签字---由会签中变为完成操作
        /// </summary>
        /// <param name="postilerID">批示者ID</param>
        /// <param name="docID">文档ID</param>
        /// <param name="step">步骤序号</param>
        /// <param name="postilContent">批示内容</param>
        /// <param name="sel">选择:0没有签章，1表示有签章</param>
        public int PostilDocument(int postilerID, int docID, int step, string postilContent, int sel, byte[] privateSeal, byte[] publicSeal)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // All arguments, including both seal images and sel, go to the DAL unchanged.
            return iDao.PostilDocument(postilerID, docID, step, postilContent, sel, privateSeal, publicSeal);
        }
        /// <summary>
        /// 任务批示--流程--直接完成----操作（不需要签收）
        /// </summary>
        public int PostilFlowDocimentFinish(int postilID, int docID, int step, string postilContent)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards the postil ID, document, step and content and returns the DAL's result.
            return iDao.PostilFlowDocimentFinish(postilID, docID, step, postilContent);
        }

        #endregion
        #region 文档签批流程设置

        /// <summary>
        /// 取得文档类型
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetStyleName(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's style name DataSet for the unit unchanged.
            return iDao.GetStyleName(units);
        }

        /// <summary>
        /// 流程类型设置
        /// </summary>
        /// <param name="sType"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public int DocumentFlowTypeSet(string sType, string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Forwards the sType and units pair and returns the DAL's result.
            return iDao.DocumentFlowTypeSet( sType, units);
        }

        /// <summary>
        /// True when the DAL returns at least one row for this sType and units pair, false for an
        /// empty table.
        /// </summary>
        public bool GetDocumentFlowTypeSet(string sType, string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            DataSet ds = iDao.GetDocumentFlowTypeSet( sType, units);
            bool bSType=false;
            if (ds.Tables[0].Rows.Count > 0)
            {
                bSType = true;
            }
            else
            {
                bSType = false;
            }
            return bSType;
        }
        public DataSet GetDocumentFlowTypeSet(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns every flow type row of the unit from the DAL.
            return iDao.GetDocumentFlowTypeSet(units);
        }

        public int DelDocumentFlowTypeSet(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.DelDocumentFlowTypeSet(autoID);
        }


        public int AddFlowDescription(string title, byte isShare, string viewUserIDs, string units, string sType)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Forwards the description's title, share flag, viewer ID list, unit and type to the
            // DAL.
            return iDao.AddFlowDescription(title, isShare, viewUserIDs, units, sType);
        }
        /// <summary>
        /// 取得流程描述信息
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public DataSet GetFlowDescription(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // All flow descriptions of the unit; GetFlowNameByUserID and GetMyDelegateWatchMes
            // both start from this list.
            return iDao.GetFlowDescription(units);
        }

        public int DelFlowDescripiton(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.DelFlowDescripiton(autoID);
        }

        public int IsDocumentHaveFlow(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's integer result for the flow unchanged.
            return iDao.IsDocumentHaveFlow(autoID);
        }

        /// <summary>
        /// Loads the first flow description row for autoID into title, units, userIDs and sType. A
        /// NULL column or a missing row leaves the previous field value in place, so a reused
        /// instance can keep values from an earlier load.
        /// </summary>
        public void GetFlowDescription(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            SqlDataReader dr = iDao.GetFlowDescription(autoID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["Title"]))
                    {
                        title = (string)dr["Title"];
                    }
                    if (!Convert.IsDBNull(dr["Units"]))
                    {
                        units = (string)dr["Units"];
                    }
                    if (!Convert.IsDBNull(dr["ViewUserIDs"]))
                    {
                        userIDs = (string)dr["ViewUserIDs"];
                    }
                    if (!Convert.IsDBNull(dr["sType"]))
                    {
                        sType = (string)dr["sType"];
                    }
                }
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// Writes the current title, units, sType and userIDs fields back for autoID, so they come
        /// from GetFlowDescription(int) or the properties; fields never set are sent as null.
        /// </summary>
        public int UpdateFloeDescription(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.UpdateFloeDescription(title, units, sType, userIDs, autoID);
        }


        public DataSet GetFlowStep(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's step rows for the flow; GetFlowNameByUserID reads their
            // ReceiverIDs column.
            return iDao.GetFlowStep(autoID);
        }

        /// <summary>
        /// Returns Step from the first row the DAL gives for the flow, or 0 when there is no row or
        /// the value is NULL; the cast needs an int column.
        /// </summary>
        public int GetFlowMaxStep(int autoID)
        {
            int maxStep = 0;
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            SqlDataReader dr = iDao.GetFlowMaxStep(autoID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["Step"]))
                    {
                        maxStep = (int)dr["Step"];
                    }
                }
            }
            finally
            {
                dr.Close();
            }
            return maxStep;
        }

        public int AddDocomentFlowSetp(int descriptionID, string description, int step, string receiverIDs, byte isEnd)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Forwards one flow step, given as parameters, to the DAL.
            return iDao.AddDocomentFlowSetp(descriptionID, description, step, receiverIDs, isEnd);
        }

        /// <summary>
        /// True when any step of the flow description has isEnd=1; the ID is an int, so
        /// concatenating it keeps the query's shape fixed.
        /// </summary>
        public bool isHavaFinishStep(int descriptionID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            DataSet ds = iDao.execSqlReturnDs("SELECT * FROM Document_FlowSet WHERE isEnd=1 AND DescriptionID=" + descriptionID);
            bool bIsEnd=false;
            if (ds.Tables[0].Rows.Count > 0)
            {
                bIsEnd = true;
            }
            else
            {
                bIsEnd = false;
            }
            return bIsEnd;
        }

        /// <summary>
        /// Loads one step row by autoID into descriptionID, description, step, receiverIDs and
        /// isEnd. IsEnd goes through Convert.ToByte, so numeric and bit columns both work, while
        /// the direct int and string casts need exactly those column types.
        /// </summary>
        public void GetDocumentFlowStepMes(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            SqlDataReader documentFlowStepMesDr = iDao.GetDocumentFlowStepMes(autoID);
            try
            {
                if (documentFlowStepMesDr.Read())
                {
                    if (!Convert.IsDBNull(documentFlowStepMesDr["DescriptionID"]))
                    {
                        descriptionID = (int)documentFlowStepMesDr["DescriptionID"];
                    }
                    if (!Convert.IsDBNull(documentFlowStepMesDr["Description"]))
                    {
                        description = (string)documentFlowStepMesDr["Description"];
                    }
                    if (!Convert.IsDBNull(documentFlowStepMesDr["Step"]))
                    {
                        step = (int)documentFlowStepMesDr["Step"];
                    }
                    if (!Convert.IsDBNull(documentFlowStepMesDr["ReceiverIDs"]))
                    {
                        receiverIDs = (string)documentFlowStepMesDr["ReceiverIDs"];
                    }
                    if (!Convert.IsDBNull(documentFlowStepMesDr["IsEnd"]))
                    {
                        isEnd = Convert.ToByte(documentFlowStepMesDr["IsEnd"]);
                    }
                }
            }
            finally
            {
                documentFlowStepMesDr.Close();
            }

        }
        /// <summary>
        /// Forwards the new description, receiver list and end flag for the step to the DAL.
        /// </summary>
        public int UpdateDocumentFlowStep(string description, string receiverIDs, byte isEnd, int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.UpdateDocumentFlowStep(description, receiverIDs, isEnd, autoID);
        }

        public int DelDocumentFlowStep(int autoID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Returns the DAL's result for deleting the step unchanged.
            return iDao.DelDocumentFlowStep(autoID);
        }

        /// <summary>
        /// Inserts a step from the five flow-step fields rather than from parameters, so a step
        /// loaded by GetDocumentFlowStepMes or GetFlowStepMesByStepID, or set through the
        /// properties, can be written again; on a fresh instance zeros and nulls are sent.
        /// </summary>
        public int InsertDocumentFlowStep()
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.InsertDocumentFlowStep(descriptionID, description, step, receiverIDs, isEnd);
        }

        #endregion

        #region 工作流查看
        public DataSet GetFlowDescriptionView(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's flow descriptions for viewing, by unit.
            return iDao.GetFlowDescriptionView(units);
        }

        public DataSet GetFlowNameView(string units, string flowType)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Returns the DAL's flow names for the unit and flow type.
            return iDao.GetFlowNameView(units, flowType);
        }

        /// <summary>
        /// 获取流程详细信息
        /// </summary>
        /// <param name="flowID">流程ID</param>
        /// <param name="stepID">步骤ID</param>
        public void GetFlowStepMesByStepID(int flowID, int stepID)
        {
            // Loads the same five step fields as GetDocumentFlowStepMes, but the row is selected
            // by flow and step number instead of by autoID.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            SqlDataReader dr = iDao.GetFlowStepMesByStepID(flowID, stepID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["DescriptionID"])) descriptionID = (int)dr["DescriptionID"];
                    if (!Convert.IsDBNull(dr["Description"])) description = (string)dr["Description"];
                    if (!Convert.IsDBNull(dr["Step"])) step = (int)dr["Step"];
                    if (!Convert.IsDBNull(dr["ReceiverIDs"])) receiverIDs = (string)dr["ReceiverIDs"];
                    if (!Convert.IsDBNull(dr["IsEnd"])) isEnd = Convert.ToByte(dr["IsEnd"]);
                }
            }
            finally
            {
                dr.Close();
            }
        }
        #endregion

        #region 文档类型操作
        public int GetFlowIDAttachIDFromDocumentStyleList(int styleID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Returns the DAL's flow ID for the style unchanged.
            return iDao.GetFlowIDAttachIDFromDocumentStyleList(styleID);
        }
        #endregion

        #region 流程代办
        /// <summary>
        /// 得到除去该用户未设置代办的流程
        /// </summary>
        /// <param name="units">单位</param>
        /// <param name="userID">当前用户ID</param>
        /// <returns>返回结果集</returns>
        public DataSet GetFlowNameByUserID(string units, int userID)
        {
            // Returns the unit's flow descriptions whose steps name userID as a receiver. It first
            // collects the AutoIDs of flows that do not mention the user, then filters those rows
            // out of the full list.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            StringBuilder autoIDs = new StringBuilder();
            StringBuilder receiverIDs = new StringBuilder();

            // The unit's flow list; its default view later becomes the base of the filtered
            // result.
            DataSet dsUnits = iDao.GetFlowDescription(units);

            int rowCountu = dsUnits.Tables[0].Rows.Count;

            //取得所有的签批ID
            DataView dvTmp = dsUnits.Tables[0].DefaultView;
            // For each flow, every step's ReceiverIDs are concatenated into one buffer, which is
            // emptied after each flow so one flow's lists never leak into the next.
            for (int autoIDi = 0; autoIDi < rowCountu; autoIDi++)
            {
                int autoID = Convert.ToInt32(dsUnits.Tables[0].Rows[autoIDi]["AutoID"]);

                DataSet ds = iDao.GetFlowStep(autoID);

                for (int irID = 0; irID < ds.Tables[0].Rows.Count; irID++)
                {
                    // Appending with no separator relies on each ReceiverIDs value ending with a
                    // comma, e.g. "3,7," and "12," give "3,7,12,".
                    receiverIDs.Append(ds.Tables[0].Rows[irID]["ReceiverIDs"].ToString());
                }

                // The leading comma leaves every ID with a comma on both sides: ",3,7,12,"
                // contains ",7,", while user 1 or 2 finds no ",1," or ",2," inside "12".
                string allReceiverIDs = "," + receiverIDs.ToString();
                receiverIDs.Remove(0, receiverIDs.Length);
                

                // A flow that does not name the user is queued for removal as "AutoID,".
                if (!allReceiverIDs.Contains("," + userID.ToString() + ","))
                {
                    autoIDs.Append(autoID.ToString()+",");
                }
                allReceiverIDs = "";
            }

            // Regex.Split keeps an empty piece after the trailing comma: "4,9," gives "4", "9" and
            // "", so the loop stops one element early; with no IDs the split yields one empty
            // string and the loop never runs.
            string[] arrayAutoIDs=Regex.Split(autoIDs.ToString(),",");
            
            for (int i = 0; i < arrayAutoIDs.Length-1; i++)
            {
                
                int aID =Convert.ToInt32(arrayAutoIDs[i]);

                // Each pass filters out one AutoID and rebuilds the view over the resulting table,
                // so exclusions accumulate: after IDs 4 and 9, neither row remains.
                dvTmp.RowFilter = "AutoID <> " + aID;

                DataTable dtTmp = dvTmp.ToTable();

                DataSet dsTmp = new DataSet();
                dsTmp.Tables.Add(dtTmp);

                dvTmp = dsTmp.Tables[0].DefaultView;

            }

            // The last view becomes the single table of the returned DataSet; when no flow was
            // excluded, it holds the whole unit list.
            DataTable dt = dvTmp.ToTable();
            DataSet dsAll = new DataSet();
            dsAll.Tables.Add(dt);
            int iRow = dsAll.Tables[0].Rows.Count;

            return dsAll;

        }

        public int InsertFlowDelegate(int flowID, int receiverID, int delegateUserID, DateTime beginDate, DateTime endDate, string status)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards a new delegation for flow, receiver, delegate, date range and status text
            // to the DAL.
            return iDao.InsertFlowDelegate(flowID, receiverID, delegateUserID, beginDate, endDate, status);
        }
        public DataSet GetDelegateMesByUserID(int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // All delegation rows where the user is the ReceiverID, in any status.
            return iDao.execSqlReturnDs("SELECT * FROM Document_Delegate WHERE ReceiverID =" + userID);
        }

        /// <summary>
        /// bType 0 returns every delegation whose DelegateUserID is the user; any other value keeps
        /// only rows whose Status is "正常".
        /// </summary>
        public DataSet GetDelegateMesByDelegateUserID(int userID, byte bType)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string strSql = "";
            if (bType == 0)
            {
                strSql = "SELECT * FROM Document_Delegate WHERE DelegateUserID =" + userID;
            }
            else
            {
                strSql = "SELECT * FROM Document_Delegate WHERE Status='正常' AND DelegateUserID =" + userID;
            }
            return iDao.execSqlReturnDs(strSql);
        }

        /// <summary>
        /// 该用户该签批是否为代办级别
        /// </summary>
        /// <param name="flowID">签批标题ID</param>
        /// <param name="receiverID">用户ID</param>
        /// <param name="bType">为0时不检查时间，否则检查时间</param>
        /// <returns></returns>
        public bool IsHaveFlowID(int flowID, int receiverID, byte bType)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            bool bFlag = false;
            int value = 0;
            SqlDataReader dr = iDao.IsHaveFlowID(flowID, receiverID, bType);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["DelegateID"]))
                    {
                        value = (int)dr["DelegateID"];
                    }
                }
            }
            finally
            {
                dr.Close();
            }

            if (value > 0)
            {
                bFlag = true;
            }
            else
            {
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Title of the flow description with this AutoID, or an empty string when the row is
        /// missing or Title is NULL.
        /// </summary>
        public string GetFlowNameByFlowID(int flowID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            string title = "";
            SqlDataReader dr = iDao.execSqlReturnDr("SELECT Title FROM Document_FlowDescription WHERE AutoID=" + flowID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["Title"]))
                    {
                        title = ((string)dr["Title"]);
                    }
                }
            }
            finally
            {
                dr.Close();
            }
            return title;
        }

        /// <summary>
        /// Every exception is logged and swallowed, so a 0 result means either that nothing was
        /// deleted or that the delete failed.
        /// </summary>
        public int DelDelegateFlowName(int delegateID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            int iRet = 0;
            try
            {
                iRet = iDao.execSqlReturnInt("DELETE FROM Document_Delegate WHERE DelegateID=" + delegateID);
            }
            catch (Exception exp)
            {
                Error err = new Error();
                err.Log(exp.ToString());
            }
            return iRet;
        }

        /// <summary>
        /// 根据代办ID获取代办的详细信息
        /// </summary>
        /// <param name="delegateID"></param>
        public void GetDelegateMesByDelegateID(int delegateID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            string strSql = "SELECT * FROM Document_Delegate WHERE DelegateID=" + delegateID;
            SqlDataReader dr = iDao.execSqlReturnDr(strSql);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["FlowID"])) flowID = (int)dr["FlowID"];
                    if (!Convert.IsDBNull(dr["ReceiverID"])) receiverID = (int)dr["ReceiverID"];
                    if (!Convert.IsDBNull(dr["DelegateUserID"])) delegateUserID = (int)dr["DelegateUserID"];
                    if (!Convert.IsDBNull(dr["BeginDate"])) beginDate = (DateTime)dr["BeginDate"];
                    if (!Convert.IsDBNull(dr["EndDate"])) endDate = (DateTime)dr["EndDate"];
                    if (!Convert.IsDBNull(dr["Status"])) status = (string)dr["Status"];
                }
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// Reloads the row through GetDelegateMesByDelegateID, which overwrites this instance's
        /// delegation fields, then writes the flipped Status back.
        /// </summary>
        public void SetDelegateStatusByDelegateID(int delegateID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            GetDelegateMesByDelegateID(delegateID);
            string sta = status;
            // Only "正常" becomes "超期"; every other value, including "超期", "失效", or null when no row
            // was found on a fresh instance, becomes "正常".
            if (sta == "正常")
            {
                sta = "超期";
            }
            else
            {
                sta = "正常";
            }
            // sta can only be one of the two literals above, so it is concatenated without
            // escaping.
            iDao.execSqlReturnInt("UPDATE Document_Delegate SET Status='" + sta + "' WHERE DelegateID=" + delegateID);
        }

        public int UpdateFlowDelegate(int delegateID, int flowID, int delegateUserID, DateTime beginDate, DateTime endDate)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards the new flow, delegate and date range for the delegation to the DAL.
            return iDao.UpdateFlowDelegate(delegateID, flowID, delegateUserID, beginDate, endDate);
        }

        /// <summary>
        /// Marks as "失效" each delegation still "正常" whose EndDate lies after the fixed lower bound
        /// and before today, so end dates at or below that bound never expire here. Today goes in
        /// as ToShortDateString text that SQL Server parses, and an EndDate of today, compared
        /// against midnight, does not yet count as expired.
        /// </summary>
        public void UpdateExpireDelegate()
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            iDao.execSqlReturnInt("UPDATE Document_Delegate SET Status='失效' WHERE (Status='正常') AND (EndDate>'1900-1-1 00:00:00.000') AND (EndDate<'" + DateTime.Now.ToShortDateString() + "')");
        }
        /// <summary>
        /// 获得代办人的未完成工作
        /// </summary>
        /// <param name="userID">代办人ID</param>
        /// <param name="bType">查看对象类型：0未完成的代办，1已完成的代办</param>
        /// <returns>返回代办人的未完成工作的结果集</returns>
        public DataSet GetMyDelegateMes(int userID, byte bType, byte selDelgate)
        {
            // selDelgate becomes the bType of GetDelegateMesByDelegateUserID: 0 for every
            // delegation, any other value for "正常" ones only.
            DataSet ds = GetDelegateMesByDelegateUserID(userID, selDelgate);

            DataSet dsDelegateMes = null;

            int rowCount = ds.Tables[0].Rows.Count;
            try
            {
                // With no delegation rows, the method returns null rather than an empty DataSet.
                if (rowCount > 0)
                {
                    dsDelegateMes = new DataSet();
                    // Clone copies the first receiver's GetMyDocument schema without rows, giving
                    // an empty DataSet for CombineDataSet to append to.
                    dsDelegateMes = GetMyDocument(Convert.ToInt32(ds.Tables[0].Rows[0]["ReceiverID"])).Clone();

                    for (int iRow = 0; iRow < rowCount; iRow++)
                    {
                        int iuserID = Convert.ToInt32(ds.Tables[0].Rows[iRow]["ReceiverID"]);
                        int iFlowID = Convert.ToInt32(ds.Tables[0].Rows[iRow]["FlowID"]);

                        DataSet dsTmpMes = GetMyDocumentFromOthers(iuserID, bType);

                        DataView dv = dsTmpMes.Tables[0].DefaultView;
                        // The filter keeps only the delegated flow, e.g. FlowID 5 keeps rows where
                        // FlowIDAttach=5.
                        dv.RowFilter = "FlowIDAttach=" + iFlowID;

                        DataSet dsTmpMes2 = new DataSet();

                        dsTmpMes2.Tables.Add(dv.ToTable());

                        // Each receiver's filtered rows are merged onto the running result with
                        // DbTools.CombineDataSet.
                        dsDelegateMes = DbTools.CombineDataSet(dsDelegateMes, dsTmpMes2);
                    }
                }
            }
            catch (Exception exp)
            {
                // On failure the error is logged and whatever has been merged so far is returned,
                // which can still be the empty clone or null.
                SetError(exp.ToString());
            }
            return dsDelegateMes;
        }

        /// <summary>
        /// 获取我关注的代办流程
        /// </summary>
        /// <param name="userID">我ID</param>
        /// <param name="units">单位，用于查询该单位的代办流程</param>
        /// <param name="btype">要查询的内容：0未完成的工作，1已完成的工作</param>
        /// <returns>返回结果集</returns>
        public DataSet GetMyDelegateWatchMes(int userID, string units, byte btype)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Goes through this class's GetFlowDescription(string) wrapper.
            DataSet ds = GetFlowDescription(units);

            StringBuilder controlUserIDs = new StringBuilder();
            StringBuilder sbAutoIDs = new StringBuilder();

            int rowCount = ds.Tables[0].Rows.Count;
            if (rowCount > 0)
            {
                int autoIDs = 0;

                for (int iRow = 0; iRow < rowCount; iRow++)
                {
                    string viewUserID = ds.Tables[0].Rows[iRow]["ViewUserIDs"].ToString();
                    autoIDs = Convert.ToInt32(ds.Tables[0].Rows[iRow]["AutoID"]);

                    // controlUserIDs is filled and cleared within one row, so each check sees only
                    // that flow's ViewUserIDs.
                    if (!string.IsNullOrEmpty(viewUserID))
                    {
                        controlUserIDs.Append(viewUserID);
                    }


                    // Same comma wrapping as GetFlowNameByUserID: "2,15," becomes ",2,15," and
                    // matches ",15," but not ",5,". The match needs the stored list to end with a
                    // comma.
                    string allControlUserIDs = "," + controlUserIDs.ToString();
                    controlUserIDs.Remove(0, controlUserIDs.Length);

                    if (allControlUserIDs.Contains("," + userID.ToString() + ","))
                    {
                        sbAutoIDs.Append(autoIDs.ToString() + ",");
                    }
                    allControlUserIDs = "";
                }

            }

            // The result is null until the first flow that has rows; callers get null when no flow
            // matches or none returns rows.
            DataSet dsGetMesBack = new DataSet();
            dsGetMesBack = null;

            // RemoveEmptyEntries drops the empty piece after the trailing comma, so every element
            // parses as an AutoID.
            string[] arrayFlowAutoIDs = sbAutoIDs.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int iFlowAutoID = 0; iFlowAutoID < arrayFlowAutoIDs.Length; iFlowAutoID++)
            {
                string sFlowAutoID = arrayFlowAutoIDs[iFlowAutoID];
                DataSet dsTmp = iDao.GetMyDelegateWatchMes(Convert.ToInt32(sFlowAutoID), btype);

                if (dsTmp.Tables[0].Rows.Count > 0)
                {
                    if (dsGetMesBack == null)
                    {
                        // The first non-empty result is copied, and later ones are merged onto
                        // that copy with DbTools.CombineDataSet.
                        dsGetMesBack = dsTmp.Copy();
                    }
                    else
                    {
                        dsGetMesBack = DbTools.CombineDataSet(dsGetMesBack, dsTmp);
                    }
                }
            }

            return dsGetMesBack;

        }

        /// <summary>
        /// ReceiverID of the first delegation of this flow to userID, or 0 when there is none; read
        /// errors are logged and also give 0.
        /// </summary>
        public int GetDelegateName(int flowID, int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            string sql = "SELECT ReceiverID FROM Document_Delegate WHERE FlowID="+flowID + " AND DelegateUserID="+userID;
            int iValue = 0;
            SqlDataReader dr = iDao.execSqlReturnDr(sql);

            try
            {
                if (dr.Read())
                {
                    iValue = (int)dr["ReceiverID"];
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            finally
            {
                dr.Close();
            }
            return iValue;
        }

        #endregion


        #region 文档类型操作

        /// <summary>
        /// Inserts a style type for a unit. Only SqlException is caught and logged, which gives 0,
        /// while other exceptions propagate.
        /// </summary>
        public int AppendStyleType(string styleType, string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string sql = "INSERT INTO Document_StyleType (StyleType,Units) VALUES ('" + SqlEscape(styleType) + "','" + SqlEscape(units) + "')";
            int iValue = 0;

            try
            {
                iValue = iDao.execSqlReturnInt(sql);
            }
            catch (SqlException exp)
            {
                SetError(exp.ToString());
            }

            return iValue;
        }


        /// <summary>
        /// Deletes one style type by ID; a SqlException is logged and gives 0.
        /// </summary>
        public int DelStyleType(int styleTypeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string sql = "DELETE FROM Document_StyleType WHERE StyleTypeID=" + styleTypeID;
            int iValue = 0;

            try
            {
                iValue = iDao.execSqlReturnInt(sql);
            }
            catch (SqlException exp)
            {
                SetError(exp.ToString());
            }

            return iValue;
        }

        /// <summary>
        /// Renames a style type; its Units value is not touched.
        /// </summary>
        public int UpdateStyleType(int styleTypeID, string styleType)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string sql = "UPDATE Document_StyleType SET styleType='" + SqlEscape(styleType) + "' WHERE StyleTypeID=" + styleTypeID;
            int iValue = 0;
            try
            {
                iValue = iDao.execSqlReturnInt(sql);
            }
            catch (SqlException exp)
            {
                SetError(exp.ToString());
            }

            return iValue;
        }

        /// <summary>
        /// Copies StyleType and Units of one row into styleType and styleTypeUnits; a missing row,
        /// NULL column or logged error leaves earlier values.
        /// </summary>
        public void GetStyleType(int styleTypeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string sql = "SELECT * FROM Document_StyleType WHERE StyleTypeID=" + styleTypeID;

            SqlDataReader dr = iDao.execSqlReturnDr(sql);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["StyleType"])) styleType = (string)dr["StyleType"];
                    if (!Convert.IsDBNull(dr["Units"])) styleTypeUnits = (string)dr["Units"];
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
        }

        /// <summary>
        /// All style types of a unit, highest StyleTypeID first; null when the query throws.
        /// </summary>
        public DataSet GetStyleType(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            DataSet ds = null;

            string sql = "SELECT * FROM Document_StyleType WHERE Units='" + SqlEscape(units) + "' ORDER BY StyleTypeID DESC";

            try
            {
                ds = iDao.execSqlReturnDs(sql);
                
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            return ds;
        }

        /// <summary>
        /// Number of rows with exactly this StyleType and Units pair, 0 for none or after a logged
        /// error.
        /// </summary>
        public int GetStyleType(string styleType, string styleTypeUnits)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            int iValue = 0;
            string sql = "SELECT * FROM Document_StyleType WHERE StyleType='" + SqlEscape(styleType) + "' AND Units='" + SqlEscape(styleTypeUnits) + "'";

            try
            {
                DataSet ds = iDao.execSqlReturnDs(sql);
                iValue = ds.Tables[0].Rows.Count;
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }

            return iValue;
        }

        /// <summary>
        /// Number of Document_StyleList rows that reference the style type; a logged error also
        /// gives 0.
        /// </summary>
        public int GetStyleTypeFromStyleList(int styleTypeID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            int iValue = 0;
            string sql = "SELECT * FROM Document_StyleList WHERE StyleTypeID=" + styleTypeID;

            try
            {
                DataSet ds = iDao.execSqlReturnDs(sql);
                iValue = ds.Tables[0].Rows.Count;
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            return iValue;
        }
        #endregion

        #region 签名图片操作
        /// <summary>
        /// Loads the user's EOffice_UserSet row into the fields behind UserSetID, SingnatureUserID,
        /// SingnaturePic and UserSetPwd; exceptions are logged and leave earlier values.
        /// </summary>
        public void GetSignaturePic(int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string sql = "SELECT * FROM EOffice_UserSet WHERE SignatureUserID=" + userID;

            try
            {
                SqlDataReader dr = iDao.execSqlReturnDr(sql);
                
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["UserSetID"])) userSetID = (int)dr["UserSetID"];
                    if (!Convert.IsDBNull(dr["SignatureUserID"])) signatureUserID = (int)dr["SignatureUserID"];
                    if (!Convert.IsDBNull(dr["SignaturePic"])) signaturePic = (byte[])dr["SignaturePic"];
                    if (!Convert.IsDBNull(dr["UserSetPwd"])) userSetPwd = (string)dr["UserSetPwd"];
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
        }

        public int AppendSignaturePic(int userID, string pwd, byte[] pic)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Forwards the user, password and picture bytes to the DAL.
            return iDao.AppendSignaturePic(userID, pwd, pic);
        }

        public int UpdateSignaturePic(int userSetID, byte[] pic)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Replaces only the picture bytes of the settings row, through the DAL.
            return iDao.UpdateSignaturePic(userSetID, pic);
        }

        /// <summary>
        /// Deletes the whole settings row by UserSetID and returns the affected row count.
        /// </summary>
        public int DelSignaturePic(int userSetID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            string sql = "DELETE FROM EOffice_UserSet WHERE UserSetID=" + userSetID;
            return iDao.execSqlReturnInt(sql);
        }
        /// <summary>
        /// Changes only the password column, escaping the new value before it is quoted.
        /// </summary>
        public int UpdateSignaturePicPwd(int userSetID, string newPwd)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            string sql = "UPDATE EOffice_UserSet SET UserSetPwd='"+SqlEscape(newPwd)+"' WHERE UserSetID=" + userSetID;
            return iDao.execSqlReturnInt(sql);
        }
        #endregion

        #region 印章操作
        public int AppendSealPic(string units, byte[] sealPic, string sealName)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Forwards the unit, seal image bytes and seal name to the DAL.
            return iDao.AppendSealPic(units, sealPic, sealName);
        }

        /// <summary>
        /// Open reader over every seal of the unit; the caller closes it.
        /// </summary>
        public SqlDataReader GetUnitsSeal(string units)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.execSqlReturnDr("SELECT * FROM EOffice_UnitsSeal WHERE Units='" + SqlEscape(units) + "'");
        }

        /// <summary>
        /// Open reader over one seal row; the caller closes it.
        /// </summary>
        public SqlDataReader GetUnitsSealBySealID(int sealID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            return iDao.execSqlReturnDr("SELECT * FROM EOffice_UnitsSeal WHERE SealID=" + sealID);
        }
        /// <summary>
        /// Copies Units, SealName and SealImg of one seal into sealUnits, sealName (through the
        /// SealName property) and sealImg; errors are logged and the reader is closed in finally.
        /// </summary>
        public void GetUnitsSealBySealIDRetVoid(int sealID)
        {
            SqlDataReader dr = GetUnitsSealBySealID(sealID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["Units"])) sealUnits = (string)dr["Units"];
                    if (!Convert.IsDBNull(dr["SealName"])) SealName = (string)dr["SealName"];
                    if (!Convert.IsDBNull(dr["SealImg"])) sealImg = (byte[])dr["SealImg"];
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// Open reader over every user link of a seal; GetUserIDsFromUserSeal consumes it.
        /// </summary>
        public SqlDataReader GetUserSeal(int sealID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.execSqlReturnDr("SELECT * FROM EOffice_UserSeal WHERE SealID=" + sealID);
        }

        public SqlDataReader GetUserSealByUserID(int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.execSqlReturnDr("SELECT * FROM EOffice_UserSeal WHERE UserID=" + userID);
        }

        /// <summary>
        /// Works in two steps: gather the SealIDs linked to the user in EOffice_UserSeal, then load
        /// those seals from EOffice_UnitsSeal with one IN list.
        /// </summary>
        public DataSet GetUserSealByUserIDRetDs(int userID)
        {
            SqlDataReader dr = GetUserSealByUserID(userID);

            StringBuilder sealIDs = new StringBuilder();

            try
            {
                while (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["SealID"]))
                    {
                        sealIDs.Append(Convert.ToString(dr["SealID"]) + ",");
                    }
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            finally
            {
                dr.Close();
            }

            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            // Links 3 and 7 build "3,7,", which is trimmed to "3,7" for IN (3,7).
            string sIDs = sealIDs.ToString().TrimEnd(',');
            DataSet ds = iDao.execSqlReturnDs("SELECT * FROM EOffice_UnitsSeal WHERE SealID IN (" + sIDs + ")");

            return ds;
        }
        /// <summary>
        /// Open reader for one user-seal link; the caller closes it.
        /// </summary>
        public SqlDataReader GetUserSeal(int sealID, int userID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.execSqlReturnDr("SELECT * FROM EOffice_UserSeal WHERE SealID=" + sealID + " AND UserID=" + userID);
        }

        /// <summary>
        /// Copies UserID, SealID and SealPwd of one link into the fields behind the UserSeal
        /// properties; errors are logged and the reader is closed.
        /// </summary>
        public void GetUserSealRetVoid(int sealID, int userID)
        {
            SqlDataReader dr = GetUserSeal(sealID, userID);
            try
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["UserID"])) userSealUserID = (int)dr["UserID"];
                    if (!Convert.IsDBNull(dr["SealID"])) userSealSealID = (int)dr["SealID"];
                    if (!Convert.IsDBNull(dr["SealPwd"])) userSealPwd = (string)dr["SealPwd"];
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>
        /// Returns true whenever the update runs without an exception, even when no row matched the
        /// user and seal.
        /// </summary>
        public bool UpdateUserSealPwd(int userID, int sealID, string sealPwd)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            bool bReturn = false;
            try
            {
                iDao.execSqlReturnInt("UPDATE EOffice_UserSeal SET SealPwd='" + SqlEscape(sealPwd) + "' WHERE UserID=" + userID + " AND SealID=" + sealID);
                bReturn = true;
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            return bReturn;
        }

        /// <summary>
        /// Builds a comma-wrapped list of the user IDs linked to the seal: users 4 and 9 give
        /// ",4,9,", and no users give ",". That shape allows membership tests with
        /// Contains(",id,").
        /// </summary>
        public string GetUserIDsFromUserSeal(int sealID)
        {
            SqlDataReader dr = GetUserSeal(sealID);

            StringBuilder sb = new StringBuilder();
            try
            {
                while (dr.Read())
                {
                    // Convert.ToString turns a NULL UserID into an empty string, which adds an
                    // empty entry to the list.
                    sb.Append(Convert.ToString(dr["UserID"]) + ",");
                }
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            finally
            {
                dr.Close();
            }
            
            string strIDs = "," + sb.ToString();

            return strIDs;

        }

        /// <summary>
        /// Deletes one user-seal link and returns the affected row count.
        /// </summary>
        public int DelUserSeal(int userID, int sealID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
           return iDao.execSqlReturnInt("DELETE FROM EOffice_UserSeal WHERE SealID=" + sealID + " AND UserID=" + userID);
        }

        public int AppendUserSeal(int userID, int sealID, string sealPwd)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Forwards the user, seal and seal password to the DAL.
            return iDao.AppendUserSeal(userID, sealID, sealPwd);
        }

        /// <summary>
        /// True when the unit already has a seal with this exact name.
        /// </summary>
        public bool IsHaveUnitsSeal(string units, string sealName)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            
            bool bRet = false;
            DataSet ds = iDao.execSqlReturnDs("SELECT * FROM EOffice_UnitsSeal WHERE Units='" + SqlEscape(units) + "' AND SealName='" + SqlEscape(sealName) + "'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                bRet = true;
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// True when the user is already linked to the seal.
        /// </summary>
        public bool IsHaveUserSeal(int userID,int sealID)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            bool bReturn = false;
            DataSet ds = iDao.execSqlReturnDs("SELECT * FROM EOffice_UserSeal WHERE UserID=" + userID + " AND SealID=" + sealID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }
            return bReturn;
        }
        /// <summary>
        /// Deletes the seal and every user link to it in one two-statement batch, so no
        /// EOffice_UserSeal row keeps the removed SealID; true unless an exception was logged.
        /// </summary>
        public bool DelUnitsSeal(int sealID)
        {
            bool bReturn = false;
            string sql = "DELETE FROM EOffice_UnitsSeal WHERE SealID=" + sealID
                + ";DELETE FROM EOffice_UserSeal WHERE SealID=" + sealID;

            try
            {
                IDocument iDao = new EOfficeDAL.Document(ConnStr);
                iDao.execSqlReturnInt(sql);
                bReturn = true;
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }

            return bReturn;
        }

        /// <summary>
        /// Removes every user link to the seal but keeps the seal row itself.
        /// </summary>
        public bool DelUserSeal(int sealID)
        {
            bool bReturn = false;
            string sql = "DELETE FROM EOffice_UserSeal WHERE SealID=" + sealID;

            try
            {
                IDocument iDao = new EOfficeDAL.Document(ConnStr);
                iDao.execSqlReturnInt(sql);
                bReturn = true;
            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }

            return bReturn;
        }
        public int UpdateUnitsSeal(int sealID, byte[] sealImg)
        {
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            // Replaces the seal image through the DAL.
            return iDao.UpdateUnitsSeal(sealID, sealImg);
        }

        /// <summary>
        /// 根据公文ID获取公文对应的个人签名和单位公章的图片
        /// </summary>
        /// <param name="docID">公文ID</param>
        /// <returns>返回公文对应的签名和图片二进制流</returns>
        public SqlDataReader GetNiGaoSignatureMes(int docID)
        {
            // Open reader with the PrivateSeal and PublicSeal columns of the document row; the
            // caller closes it.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.execSqlReturnDr("SELECT PrivateSeal,PublicSeal FROM Document_File WHERE Doc_ID=" + docID);
        }

        /// <summary>
        /// 根据签收流程ID获取当前签批人员对应的个人签名和单位公章的图片
        /// </summary>
        /// <param name="postilID">签收流程ID</param>
        /// <returns>返回当前签批人员对应的签名和图片二进制流</returns>
        public SqlDataReader GetSignatureSealMes(int postilID)
        {
            // Open reader with the PrivateSeal and PublicSeal columns of one Document_Postil row;
            // the caller closes it.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            return iDao.execSqlReturnDr("SELECT PrivateSeal,PublicSeal FROM Document_Postil WHERE Postil_ID=" + postilID);
        }
        #endregion

        #region 公文监督

        /// <summary>
        /// 获取被监督人的ids
        /// </summary>
        /// <param name="userId">监督人ID</param>
        /// <returns>被监督人ID集</returns>
        public string GetControlUserIDsByUserID(int userId)
        {
            // Concatenates the ControlUserID values stored beside UserID=userId, each followed by
            // a comma, e.g. "3,8,"; it returns an empty string when none exist and, unlike
            // GetUserIDsFromUserSeal, has no leading comma.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string userIDs = "";
            SqlDataReader dr = iDao.execSqlReturnDr("SELECT ControlUserID FROM Document_UserControl WHERE UserID="+userId);
            try
            {
                while (dr.Read())
                {
                    if (!Convert.IsDBNull(dr["ControlUserID"]))
                    {
                        userIDs = userIDs + dr["ControlUserID"].ToString() + ",";
                    }
                }
            }
            finally
            {
                dr.Close();
            }
            return userIDs;
        }

        /// <summary>
        /// 设置监督人
        /// </summary>
        /// <param name="userID">被监督人ID</param>
        /// <param name="ControlUserID">监督人ID</param>
        public void SetControlUserID(int userID, int ControlUserID)
        {
            // Inserts one (UserID, ControlUserID) pair; the other supervision methods read the
            // same two columns in one direction or the other.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);
            iDao.execSqlReturnInt("INSERT INTO Document_UserControl (UserID,ControlUserID) VALUES ("+userID+","+ControlUserID+")");
           
        }

        /// <summary>
        /// 获取我监督的人
        /// </summary>
        /// <param name="userId">监督人ID</param>
        /// <returns>返回用户的监督的人的结果集</returns>
        public DataSet GetControlUserMes(int userId)
        {
            // Accounts_Users rows whose UserID appears as ControlUserID beside the given UserID;
            // null after a logged error.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            DataSet ds = null;
            string sql = "SELECT * FROM Accounts_Users WHERE UserID IN (SELECT ControlUserID FROM Document_UserControl WHERE UserID="+userId+")";
            try
            {
                ds = iDao.execSqlReturnDs(sql);

            }
            catch (Exception exp)
            {
                SetError(exp.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 删除监督操作
        /// </summary>
        /// <param name="userId">监督人ID</param>
        /// <param name="controlUserId">被监督人ID</param>
        /// <returns>返回操作成功</returns>
        public bool DelControlUserMes(int userId, int controlUserId)
        {
            // True only when the delete affects at least one row.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            bool bReturn = false;
            string sql = "DELETE FROM Document_UserControl WHERE UserID="+userId+" AND ControlUserID="+controlUserId;
            if (iDao.execSqlReturnInt(sql) > 0)
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// 判断是否拥有监督用户（被监督人员）
        /// </summary>
        /// <param name="userId">监督人员</param>
        /// <returns>返回用户是否拥有被监督人员</returns>
        public bool IsHaveControlUser(int userId)
        {
            // True when GetControlUserMes returns at least one user.
            DataSet ds = GetControlUserMes(userId);
            bool bReturn = false;
            if (ds.Tables[0].Rows.Count > 0)
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// 获取被监督人员的数据集
        /// </summary>
        /// <param name="userId">监督人</param>
        /// <returns>被监督人员的数据集</returns>
        public DataSet GetUserWatchUsers(int userId)
        {
            // Reverse direction of GetControlUserMes: users in the UserID column of rows where the
            // given user is the ControlUserID.
            IDocument iDao = new EOfficeDAL.Document(ConnStr);

            string strSql = "SELECT * FROM Accounts_Users WHERE UserID IN (SELECT UserID FROM Document_UserControl WHERE ControlUserID=" + userId + ")";

            return iDao.execSqlReturnDs(strSql);
        }
        #endregion

        #region 属性

        /// <summary>
        /// Filled by GetSignaturePic.
        /// </summary>
        public int UserSetID
        {
            get { return userSetID; }
            set { userSetID = value; }
        }


        public int SingnatureUserID
        {
            get { return signatureUserID; }
            set { signatureUserID = value; }
        }


        public byte[] SingnaturePic
        {
            get { return signaturePic; }
            set { signaturePic = value; }
        }


        public string UserSetPwd
        {
            get { return userSetPwd; }
            set { userSetPwd = value; }
        }

        /// <summary>
        /// Only this property reads or writes styleTypeID; no method in the class touches it.
        /// </summary>
        public int StyleTypeID
        {
            get { return styleTypeID; }
            set { styleTypeID = value; }
        }

        public string StyleType
        {
            get { return styleType; }
            set { styleType = value; }
        }

        public string StyleTypeUnits
        {
            get { return styleTypeUnits; }
            set { styleTypeUnits = value; }
        }


        /// <summary>
        /// FlowID through Status are filled by GetDelegateMesByDelegateID.
        /// </summary>
        public int FlowID
        {
            get { return flowID; }
            set { flowID = value; }
        }

        public int ReceiverID
        {
            get { return receiverID; }
            set { receiverID = value; }
        }
        public int DelegateUserID
        {
            get { return delegateUserID; }
            set { delegateUserID = value; }
        }
        public DateTime BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }


        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }


        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Title through SType are filled by GetFlowDescription(int) and read by
        /// UpdateFloeDescription.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string Units
        {
            get { return units; }
            set { units = value; }
        }
        public string UserIDs
        {
            get { return userIDs; }
            set { userIDs = value; }
        }
        public string SType
        {
            get { return sType; }
            set { sType = value; }
        }

        /// <summary>
        /// DescriptionID through IsEnd are filled by the two flow-step loaders and read by
        /// InsertDocumentFlowStep.
        /// </summary>
        public int DescriptionID
        {
            get { return descriptionID; }
            set { descriptionID = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public int Step
        {
            get { return step; }
            set { step = value; }
        }

        public string ReceiverIDs
        {
            get { return receiverIDs; }
            set { receiverIDs = value; }
        }

        public byte IsEnd
        {
            get { return isEnd; }
            set { isEnd = value; }
        }

        /// <summary>
        /// SealUnits, SealName and SealImg are filled by GetUnitsSealBySealIDRetVoid.
        /// </summary>
        public string SealUnits
        {
            get { return sealUnits; }
            set { sealUnits = value; }
        }

        public string SealName
        {
            get { return sealName; }
            set { sealName = value; }
        }

        public byte[] SealImg
        {
            get { return sealImg; }
            set { sealImg = value; }
        }

        /// <summary>
        /// UserSealUserID through UserSealPwd are filled by GetUserSealRetVoid.
        /// </summary>
        public int UserSealUserID
        {
            set { userSealUserID = value; }
            get { return userSealUserID; }
        }
        public int UserSealSealID
        {
            set { userSealSealID = value; }
            get { return userSealSealID; }
        }
        public string UserSealPwd
        {
            set { userSealPwd = value; }
            get { return userSealPwd; }
        }
        #endregion
    }
}
