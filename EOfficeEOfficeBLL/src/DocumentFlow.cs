/*
 * Business layer for the document flow: registering, routing, handling, filing and searching
 * documents keyed by a string record ID. Most methods build a fresh EOfficeDAL DocumentFlow from
 * the SQLConnString setting, forward their arguments and return the DAL result unchanged. Three
 * methods load data into the object instead: LoadFromID fills the registration and stage fields,
 * IsTransact fills TransactContent and TransactName for one stage, and ResultLoadFromID fills the
 * office, leader, department and result fields, all read back through properties. FileRegister
 * works the other way, sending fields that callers set through properties first, and GetSearchFile
 * assembles its SQL text here before handing it to the DAL.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EOffice.IEOfficeDAL;
using EOffice.Common;
using System.Data.SqlClient;
using EOffice.EOfficeDAL;

namespace EOffice.EOfficeBLL
{
    /// <summary>
    /// 发文流程
    /// </summary>
    public class DocumentFlow : BizObject
    {
        /// <summary>
        /// Set only by the constructor; every method passes it to a new DAL object, so calls share
        /// no DAL instance.
        /// </summary>
        private string ConnStr;
        //发文登记
        private string author;
        /// <summary>
        /// Filled from the DepName column of the registration row by LoadFromID; the separate
        /// depName field further down takes the DepName column of the result reader instead.
        /// </summary>
        private string deptName;
        /// <summary>
        /// Dates here and below are kept as text; LoadFromID converts them with Convert.ToString,
        /// which formats a date value using the current culture.
        /// </summary>
        private string fileDate;
        private string subject;
        private string faWenZiHao;
        private string zhuTiCi;

        /// <summary>
        /// Each stage has a name, date and content field, all loaded together by LoadFromID;
        /// IsTransact reads the same content and name columns again for a single stage.
        /// </summary>
        private string qianFaName;
        private string qianFaDate;
        private string qianFaContent;
        private string shenHeName;
        private string shenHeDate;
        private string shenHeContent;
        private string heGaoName;
        private string heGaoDate;
        private string heGaoContent;
        private string jiaoDuiName;
        private string jiaoDuiDate;
        private string jiaoDuiContent;
        private string zsDanWei;
        private string csDanWei;
        private string ysFs;
        private string zhenWen;
        private string fuJian;
        private string fileMiJi;
        private string fileXuHao;
        private string fileFenLeiHao;
        /// <summary>
        /// Output of IsTransact: the chosen stage's content and name, or empty strings when that
        /// content is DBNull.
        /// </summary>
        private string transactContent;
        private string transactName;

        /// <summary>
        /// Together with userID, this must be set through RecordID and UserID before FileRegister,
        /// which reads both.
        /// </summary>
        private string recordId;
        private int userID;

        /// <summary>
        /// Filled only by ResultLoadFromID from the result reader; LoadFromID does not touch these
        /// fields.
        /// </summary>
        private string officeAdvice;
        private string officeName;
        private string officeDate;
        private string leaderAdvice;
        private string leaderName;
        private string leaderDate;
        private string depAdvice;
        private string depName;
        private string depDate;
        private string resultAdvice;
        private string resultName;
        private string resultDate;

        #region "构造函数"
        public DocumentFlow()
        {
            // This is the only constructor, so every instance has ConnStr assigned before any
            // method runs.
            ConnStr = System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];
        }
        #endregion 构造函数       

        //捕获异常信息
        public void SetError(string ex)
        {
            // Logs the text through a new Error instance with the literal characters /n/r
            // appended.
            Error error = new Error();
            error.Log(ex.ToString() + "/n/r");
        }

        public SqlDataReader GetDocumentByRecordID(string recordID)
        {
            // Returns the DAL reader still open; the caller must read and close it, as this method
            // does not wrap it the way FileIsRegister does.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.GetDocumentByRecordID(recordID);
        }

        public int DelDoc(string recordID)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Returns the DAL's int unchanged; nothing here checks whether a record was removed.
            return idf.DelDoc(recordID);
        }

        public int PostFile(string recordID, int sendUserID, int receiveUserID, char type)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Sender and receiver are user IDs and type is a single-character code, all passed
            // straight to the DAL with no validation here.
            return idf.PostFile(recordID, sendUserID, receiveUserID, type);
        }

        //公文登记
        public void LoadFromID(string recordID)
        {
            // Calls on one instance accumulate: a DBNull column leaves its field with whatever an
            // earlier load or property set put there, so reusing an instance across records can
            // mix their values.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            DataRow dr = idf.Retrieve(recordID);
            // Column names do not all match field names: DepName fills deptName, Entitle fills
            // zhuTiCi, XuHao fills fileXuHao and FenLeiHao fills fileFenLeiHao.
            if (!Convert.IsDBNull(dr["Author"])) author = (string)dr["Author"];
            if (!Convert.IsDBNull(dr["DepName"])) deptName = (string)dr["DepName"];
            // Date columns go through Convert.ToString rather than a cast, so a date-typed column
            // becomes culture-formatted text, while the other columns must hold strings for their
            // direct casts.
            if (!Convert.IsDBNull(dr["FileDate"])) fileDate = Convert.ToString(dr["FileDate"]);
            if (!Convert.IsDBNull(dr["Subject"])) subject = (string)dr["Subject"];
            if (!Convert.IsDBNull(dr["FaWenZiHao"])) faWenZiHao = (string)dr["FaWenZiHao"];
            if (!Convert.IsDBNull(dr["Entitle"])) zhuTiCi = (string)dr["Entitle"];
            if (!Convert.IsDBNull(dr["QianFaName"])) qianFaName = (string)dr["QianFaName"];
            if (!Convert.IsDBNull(dr["QianFaDate"])) qianFaDate = Convert.ToString(dr["QianFaDate"]);
            if (!Convert.IsDBNull(dr["QianFaContent"])) qianFaContent = (string)dr["QianFaContent"];
            if (!Convert.IsDBNull(dr["ShenHeName"])) shenHeName = (string)dr["ShenHeName"];
            if (!Convert.IsDBNull(dr["ShenHeDate"])) shenHeDate = Convert.ToString(dr["ShenHeDate"]);
            if (!Convert.IsDBNull(dr["ShenHeContent"])) shenHeContent = (string)dr["ShenHeContent"];
            if (!Convert.IsDBNull(dr["HeGaoName"])) heGaoName = (string)dr["HeGaoName"];
            if (!Convert.IsDBNull(dr["HeGaoDate"])) heGaoDate = Convert.ToString(dr["HeGaoDate"]);
            if (!Convert.IsDBNull(dr["HeGaoContent"])) heGaoContent = (string)dr["HeGaoContent"];
            if (!Convert.IsDBNull(dr["JiaoDuiName"])) jiaoDuiName = (string)dr["JiaoDuiName"];
            if (!Convert.IsDBNull(dr["JiaoDuiDate"])) jiaoDuiDate = Convert.ToString(dr["JiaoDuiDate"]);
            if (!Convert.IsDBNull(dr["JiaoDuiContent"])) jiaoDuiContent = (string)dr["JiaoDuiContent"];
            if (!Convert.IsDBNull(dr["ZsDanWei"])) zsDanWei = (string)dr["ZsDanWei"];
            if (!Convert.IsDBNull(dr["CsDanWei"])) csDanWei = (string)dr["CsDanWei"];
            if (!Convert.IsDBNull(dr["YsFs"])) ysFs = (string)dr["YsFs"];
            if (!Convert.IsDBNull(dr["ZhenWen"])) zhenWen = (string)dr["ZhenWen"];
            if (!Convert.IsDBNull(dr["FuJian"])) fuJian = (string)dr["FuJian"];
            if (!Convert.IsDBNull(dr["XuHao"])) fileXuHao = (string)dr["XuHao"];
            if (!Convert.IsDBNull(dr["FenLeiHao"])) fileFenLeiHao = (string)dr["FenLeiHao"];
            if (!Convert.IsDBNull(dr["FaWenZiHao"])) faWenZiHao = (string)dr["FaWenZiHao"];
            if (!Convert.IsDBNull(dr["FileMiJi"])) fileMiJi = (string)dr["FileMiJi"];
        }

        public DataSet GetDraftList(string realName, string units, char selType)
        {
            // The realName, units and selType filters are passed unchanged; selType is a single
            // char code interpreted by the DAL.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.GetDraftList(realName, units, selType);
        }

        //获取当前登陆用户接收到的文件
        public DataSet GetReceiveFile(int userID, char selType, char whichBox)
        {
            // whichBox is a char code passed through with the user and selection type; the DataSet
            // comes straight from the DAL.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.GetReceiveFile(userID, selType, whichBox);
        }

        //移动公文到回收站
        public int ChangeBox(string recordId, int userID, char whichBox)
        {
            // Forwards record, user and box code unchanged and returns the DAL's int result.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.ChangeBox(recordId, userID, whichBox);
        }

        //处理意见
        public void IsTransact(string recordId, string sel)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // The same sel string goes to the DAL to fetch the row and to the switch below to pick
            // the columns, so both must agree on the codes 1 to 4.
            DataRow dr = idf.IsTansact(recordId, sel);

            // Codes map 1 to JiaoDui, 2 to HeGao, 3 to ShenHe and 4 to QianFa; any other value
            // matches no case and leaves TransactContent and TransactName as they were. For
            // example, sel "2" with HeGaoContent DBNull sets both to empty strings.
            switch (sel)
            {
                case "1"://校对
                    // Only the content column is tested for DBNull; the name is cast directly, so
                    // a row with content but a DBNull name throws InvalidCastException.
                    if (!Convert.IsDBNull(dr["JiaoDuiContent"]))
                    {
                        transactContent = (string)dr["JiaoDuiContent"];
                        transactName = (string)dr["JiaoDuiName"];
                    }
                    else
                    {
                        transactContent = "";
                        transactName = "";
                    }
                    break;
                case "2"://核稿
                    if (!Convert.IsDBNull(dr["HeGaoContent"]))
                    {
                        transactContent = (string)dr["HeGaoContent"];
                        transactName = (string)dr["HeGaoName"];
                    }
                    else
                    {
                        transactContent = "";
                        transactName = "";
                    }
                    break;
                case "3":
                    if (!Convert.IsDBNull(dr["ShenHeContent"]))
                    {
                        transactContent = (string)dr["ShenHeContent"];
                        transactName = (string)dr["ShenHeName"];
                    }
                    else
                    {
                        transactContent = "";
                        transactName = "";
                    }
                    break;
                case "4":
                    if (!Convert.IsDBNull(dr["QianFaContent"]))
                    {
                        transactContent = (string)dr["QianFaContent"];
                        transactName = (string)dr["QianFaName"];
                    }
                    else
                    {
                        transactContent = "";
                        transactName = "";
                    }
                    break;
            }
        }

        //提交接收后的处理意见
        public int UpdateTransact(string recordId, string tName, string tContent, char selType)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // tName and tContent go to the DAL with the selType code unchanged; the int result is
            // returned as-is.
            return idf.UpdateTransact(recordId, tName, tContent, selType);
        }

        //公文登记－－阅办
        public int FileRegister()
        {
            // Uses the object's fields, not parameters, so RecordID, UserID and the file, unit,
            // text and other registration properties must be set first; unset strings go as null
            // and an unset UserID as 0.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Twelve values in the DAL's parameter order; all but userID are strings, so a
            // misordered pair still compiles and writes values to the wrong columns.
            return idf.FileRegister(recordId, userID, fileXuHao, fileFenLeiHao, fileMiJi, zsDanWei, csDanWei, zhenWen, fuJian, ysFs, zhuTiCi, faWenZiHao);
        }

        //检查文件是否已经阅办登记
        public bool FileIsRegister(string recordID)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            bool isRegister = false;
            // The reader is closed in finally, so it is released even if Read or a column lookup
            // throws.
            SqlDataReader sdr = idf.FileIsRegister(recordID);
            try
            {
                // Only the first row is examined; no row, or a DBNull RegisterName, yields false,
                // and any non-null RegisterName, even an empty string, yields true.
                if (sdr.Read())
                {
                    if (!Convert.IsDBNull(sdr["RegisterName"]))
                    {
                        isRegister = true;
                    }
                    else
                    {
                        isRegister = false;
                    }
                }
            }
            finally
            {
                sdr.Close();
            }
            return isRegister;
        }

        //获取领导批复内容
        public void ResultLoadFromID(string recordID)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Reader handling mirrors FileIsRegister: only the first row is read, and the reader
            // is closed in finally.
            SqlDataReader sdr = idf.RetrieveFileResult(recordID);
            try
            {
                // With no row nothing is assigned, and the opinion fields keep earlier values,
                // which are null on a fresh instance.
                if (sdr.Read())
                {
                    // Advice and name columns are cast to String and must hold text; date columns
                    // pass through Convert.ToString.
                    if (!Convert.IsDBNull(sdr["OfficeAdvice"])) officeAdvice = (String)sdr["OfficeAdvice"];
                    if (!Convert.IsDBNull(sdr["OfficeName"])) officeName = (String)sdr["OfficeName"];
                    if (!Convert.IsDBNull(sdr["OfficeDate"])) officeDate = Convert.ToString(sdr["OfficeDate"]);
                    if (!Convert.IsDBNull(sdr["LeaderAdvice"])) leaderAdvice = (String)sdr["LeaderAdvice"];
                    if (!Convert.IsDBNull(sdr["LeaderName"])) leaderName = (String)sdr["LeaderName"];
                    if (!Convert.IsDBNull(sdr["LeaderDate"])) leaderDate = Convert.ToString(sdr["LeaderDate"]);
                    if (!Convert.IsDBNull(sdr["DepAdvice"])) depAdvice = (String)sdr["DepAdvice"];
                    if (!Convert.IsDBNull(sdr["DepName"])) depName = (String)sdr["DepName"];
                    if (!Convert.IsDBNull(sdr["DepDate"])) depDate = Convert.ToString(sdr["DepDate"]);
                    if (!Convert.IsDBNull(sdr["ResultAdvice"])) resultAdvice = (String)sdr["ResultAdvice"];
                    if (!Convert.IsDBNull(sdr["ResultName"])) resultName = (String)sdr["ResultName"];
                    if (!Convert.IsDBNull(sdr["ResultDate"])) resultDate = Convert.ToString(sdr["ResultDate"]);
                }
            }
            finally
            {
                sdr.Close();
            }
        }

        //检查文件是否已经办理
        public bool FileIsBanLi(string recordID, char selType)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // selType is passed through unchanged and the DAL's bool is returned directly.
            return idf.FileIsBanLi(recordID, selType);
        }

        //公文办理
        public bool FileBanLi(string recordID, string realName, string fileContent, char ctype)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Passes the handler's realName and fileContent with the ctype code and returns the
            // DAL's bool result.
            return idf.FileBanLi(recordID, realName, fileContent, ctype);
        }

        //归档设置
        public DataSet GetGuiDangSet(string stype, string classOne, string units)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // stype, classOne and units are passed through; the DataSet comes straight from the
            // DAL.
            return idf.GetGuiDangSet(stype, classOne, units);
        }

        //增加归档方式
        public bool GuiDangSet(string classOne, string classTwo, string classThree, string units)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // The three class levels and units are forwarded as-is; no check for an existing
            // identical setting is made here.
            return idf.GuiDangSet(classOne, classTwo, classThree, units);
        }

        //删除资料归档设置
        public int GuiDangSetDel(int guiDangID)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Deletes by numeric ID through the DAL and returns its int result.
            return idf.GuiDangSetDel(guiDangID);
        }

        //获取归档文件
        public DataSet GetArchivesFile(int userID, char type)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.GetArchivesFile(userID, type);
        }

        //公文归档
        public int FileGuiDang(string classOne, string classTwo, string classThree, string recordID, int userID)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            // Class levels, record and user are forwarded in the DAL's parameter order, with
            // classOne to classThree given in level order.
            return idf.FileGuiDang(classOne, classTwo, classThree, recordID, userID);
        }

        //查询归档文件
        public DataSet GetSearchArchivesFile(string classOne, string classTwo, string classThree)
        {
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);
            return idf.GetSearchArchivesFile(classOne, classTwo, classThree);
        }

        //SQL 字符串转义
        private static string SqlEscape(string value)
        {
            // Doubles every single quote so the value stays inside the quoted SQL literal it is
            // placed in, e.g. O'Neil becomes O''Neil; null stays null. Other characters, including
            // % and _ in LIKE patterns, pass unchanged and keep their wildcard meaning.
            return value == null ? null : value.Replace("'", "''");
        }

        //查询公文
        public DataSet GetSearchFile(string subject, string beginDate, string endDate, string faWenZiHao, string entitle, string registerDep)
        {
            // The query text is built here and the DAL only runs it, so the column names below
            // must match the DocumentFlow table.
            IDocumentFlow idf = new EOffice.EOfficeDAL.DocumentFlow(ConnStr);

            // Each optional filter is appended only when its argument is non-empty; the first one
            // written uses WHERE and later ones AND, chosen by checking whether WHERE already
            // occurs in the text.
            string str = "SELECT DocumentID,RecordID,Author,Subject,FileDate,RegisterNameDep FROM DocumentFlow ";
            if (!string.IsNullOrEmpty(subject))
            {
                str = str + " WHERE Subject LIKE '%" + SqlEscape(subject) + "%'";
            }
            if (!string.IsNullOrEmpty(faWenZiHao))
            {
                if (str.Contains("WHERE"))
                    str = str + " AND FaWenZiHao LIKE '%" + SqlEscape(faWenZiHao) + "%'";
                else
                    str = str + " WHERE FaWenZiHao LIKE '%" + SqlEscape(faWenZiHao) + "%'";
            }
            if (!string.IsNullOrEmpty(entitle))
            {
                if (str.Contains("WHERE"))
                    str = str + " AND Entitle LIKE '%" + SqlEscape(entitle) + "%'";
                else
                    str = str + " WHERE Entitle LIKE '%" + SqlEscape(entitle) + "%'";
            }
            // The department filter is unconditional, so every query has a WHERE from here on; a
            // null registerDep yields RegisterNameDep ='' because concatenating null adds nothing.
            if (str.Contains("WHERE"))
                str = str + " AND RegisterNameDep ='" + SqlEscape(registerDep) + "'";
            else
                str = str + " WHERE RegisterNameDep ='" + SqlEscape(registerDep) + "'";

            // The date range is added only when both ends are given, so a single date is ignored;
            // both bounds are inclusive and compared as the text supplied, so their format must
            // suit RegisterDate.
            if (!string.IsNullOrEmpty(beginDate) && !string.IsNullOrEmpty(endDate))
            {
                if (str.Contains("WHERE"))
                    str = str + " AND (RegisterDate>='" + SqlEscape(beginDate) + "') AND (RegisterDate<='" + SqlEscape(endDate) + "')";
                else
                    str = str + " WHERE (RegisterDate>='" + SqlEscape(beginDate) + "') AND (RegisterDate<='" + SqlEscape(endDate) + "')";
            }
            // Example: subject "plan", registerDep "Office" and the rest empty give ... WHERE
            // Subject LIKE '%plan%' AND RegisterNameDep ='Office' ORDER BY FileDate DESC.
            str = str + " ORDER BY FileDate DESC";
            return idf.GetSearchFile(str);
        }


        #region 属性
        //处理意见
        public string OfficeAdvice
        {
            // This and the office, leader, department and result properties after it expose the
            // fields filled by ResultLoadFromID.
            get
            {
                return officeAdvice;
            }
            set
            {
                officeAdvice = value;
            }
        }
        public string OfficeName
        {
            get
            {
                return officeName;
            }
            set
            {
                officeName = value;
            }
        }
        public string OfficeDate
        {
            get
            {
                return officeDate;
            }
            set
            {
                officeDate = value;
            }
        }
        public string LeaderAdvice
        {
            get
            {
                return leaderAdvice;
            }
            set
            {
                leaderAdvice = value;
            }
        }
        public string LeaderName
        {
            get
            {
                return leaderName;
            }
            set
            {
                leaderName = value;
            }
        }
        public string LeaderDate
        {
            get
            {
                return leaderDate;
            }
            set
            {
                leaderDate = value;
            }
        }
        public string DepAdvice
        {
            get
            {
                return depAdvice;
            }
            set
            {
                depAdvice = value;
            }
        }
        /// <summary>
        /// Not the same value as DeptName: this comes from the DepName column of the result reader,
        /// DeptName from the registration row.
        /// </summary>
        public string DepName
        {
            get
            {
                return depName;
            }
            set
            {
                depName = value;
            }
        }
        public string DepDate
        {
            get
            {
                return depDate;
            }
            set
            {
                depDate = value;
            }
        }
        public string ResultAdvice
        {
            get
            {
                return resultAdvice;
            }
            set
            {
                resultAdvice = value;
            }
        }
        public string ResultName
        {
            get
            {
                return resultName;
            }
            set
            {
                resultName = value;
            }
        }
        public string ResultDate
        {
            get
            {
                return resultDate;
            }
            set
            {
                resultDate = value;
            }
        }


        //公文登记
        public string RecordID
        {
            // Must be set, along with UserID, before FileRegister; LoadFromID and the other
            // methods take the record ID as a parameter and never set this field.
            get
            {
                return recordId;
            }
            set
            {
                recordId = value;
            }
        }

        public int UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        /// <summary>
        /// Holds the last IsTransact result; an unrecognized sel code leaves the previous value in
        /// place.
        /// </summary>
        public string TransactContent
        {
            get
            {
                return transactContent;
            }
            set
            {
                transactContent = value;
            }
        }

        public string TransactName
        {
            get
            {
                return transactName;
            }
            set
            {
                transactName = value;
            }
        }

        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }

        public string DeptName
        {
            get
            {
                return deptName;
            }
            set
            {
                deptName = value;
            }
        }

        /// <summary>
        /// Text produced by Convert.ToString in LoadFromID, not a parsed date.
        /// </summary>
        public string FileDate
        {
            get
            {
                return fileDate;
            }
            set
            {
                fileDate = value;
            }
        }

        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        public string FaWenZiHao
        {
            get
            {
                return faWenZiHao;
            }
            set
            {
                faWenZiHao = value;
            }
        }
        /// <summary>
        /// Loaded from the Entitle column by LoadFromID and sent by FileRegister between ysFs and
        /// faWenZiHao.
        /// </summary>
        public string ZhuTiCi
        {
            get
            {
                return zhuTiCi;
            }
            set
            {
                zhuTiCi = value;
            }
        }

        public string QianFaName
        {
            get
            {
                return qianFaName;
            }
            set
            {
                qianFaName = value;
            }
        }

        public string QianFaDate
        {
            get
            {
                return qianFaDate;
            }
            set
            {
                qianFaDate = value;
            }
        }

        public string QianFaContent
        {
            get
            {
                return qianFaContent;
            }
            set
            {
                qianFaContent = value;
            }
        }

        public string ShenHeName
        {
            get
            {
                return shenHeName;
            }
            set
            {
                shenHeName = value;
            }
        }

        public string ShenHeDate
        {
            get
            {
                return shenHeDate;
            }
            set
            {
                shenHeDate = value;
            }
        }

        public string ShenHeContent
        {
            get
            {
                return shenHeContent;
            }
            set
            {
                shenHeContent = value;
            }
        }

        public string HeGaoName
        {
            get
            {
                return heGaoName;
            }
            set
            {
                heGaoName = value;
            }
        }

        public string HeGaoDate
        {
            get
            {
                return heGaoDate;
            }
            set
            {
                heGaoDate = value;
            }
        }

        public string HeGaoContent
        {
            get
            {
                return heGaoContent;
            }
            set
            {
                heGaoContent = value;
            }
        }

        public string JiaoDuiName
        {
            get
            {
                return jiaoDuiName;
            }
            set
            {
                jiaoDuiName = value;
            }
        }

        public string JiaoDuiDate
        {
            get
            {
                return jiaoDuiDate;
            }
            set
            {
                jiaoDuiDate = value;
            }
        }

        public string JiaoDuiContent
        {
            get
            {
                return jiaoDuiContent;
            }
            set
            {
                jiaoDuiContent = value;
            }
        }

        public string ZsDanWei
        {
            get
            {
                return zsDanWei;
            }
            set
            {
                zsDanWei = value;
            }
        }

        public string CsDanWei
        {
            get
            {
                return csDanWei;
            }
            set
            {
                csDanWei = value;
            }
        }

        public string YsFs
        {
            get
            {
                return ysFs;
            }
            set
            {
                ysFs = value;
            }
        }

        public string ZhenWen
        {
            get
            {
                return zhenWen;
            }
            set
            {
                zhenWen = value;
            }
        }

        public string FuJian
        {
            get
            {
                return fuJian;
            }
            set
            {
                fuJian = value;
            }
        }

        /// <summary>
        /// Loaded from FileMiJi and sent by FileRegister; FileXuHao and FileFenLeiHao below map to
        /// the XuHao and FenLeiHao columns.
        /// </summary>
        public string FileMiJi
        {
            get
            {
                return fileMiJi;
            }
            set
            {
                fileMiJi = value;
            }
        }
        public string FileXuHao
        {
            get
            {
                return fileXuHao;
            }
            set
            {
                fileXuHao = value;
            }
        }
        public string FileFenLeiHao
        {
            get
            {
                return fileFenLeiHao;
            }
            set
            {
                fileFenLeiHao = value;
            }
        }
        #endregion
    }
}
