/*
 * Data access for circulated official documents. Each method builds a typed SqlParameter array,
 * binds its arguments by index, and passes SQL text or a stored procedure name to a helper
 * inherited from DbObject, which uses the connection string given to the constructor. Results come
 * back as a SqlDataReader, a DataSet, a single DataRow, a row count, or a bool read from a
 * procedure's output parameter. Most methods catch SqlException, log it through SetError and
 * return their starting value (null or 0). Retrieve, IsTansact, FileBanLi, FileIsBanLi and
 * GuiDangSet let exceptions reach the caller instead. The class adds no fields of its own, and a
 * document is linked across the DocumentFlow tables by its RecordID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.IEOfficeDAL;
using EOffice.DBUtility;
using EOffice.Common;
namespace EOffice.EOfficeDAL
{
    /// <summary>
    /// 文档流转管理类
    /// </summary>
    /// <remarks>数据库操作层DAL 文档流转管理类</remarks>
    public class DocumentFlow : DbObject, IDocumentFlow
    {
        /// <summary>
        /// 文档流转管理类构造函数
        /// </summary>
        public DocumentFlow(string newConnectionString) : base(newConnectionString)
        {
            
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
		/// <param name="ex">错误内容字符串</param>
        public void SetError(string ex)
        {
            // Every catch block in this class routes its exception text here, so this is the
            // single place where database errors are recorded; nothing is rethrown, and the
            // calling method carries on with its default return value.
            Error logLog = new Error();
            // The suffix is appended as literal text after the exception string and goes to
            // Error.Log unchanged.
            logLog.Log(ex.ToString() + "/n/r");
        }

        /// <summary>
        /// 依唯一键ID取得公文
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <returns>以SqlDataReader返回的公文信息</returns>
        public SqlDataReader GetDocumentByRecordID(string recordID)
        {
            // Stays null if the query throws a SqlException, so callers must check for null before
            // reading.
            SqlDataReader myDataReader = null;
            // Selects every column, so readers of the result depend on the current DocumentFlow
            // column layout rather than a fixed list.
            string sqlStr = "SELECT * FROM DocumentFlow WHERE RecordID=@RecordID";
            try
            {
                // The RecordID parameter is declared with length 30 here, while the other lookups
                // in this class declare 16.
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@RecordID", SqlDbType.VarChar, 30)
				};
                sqlParams[0].Value = recordID;
                // The reader is handed back open to the caller, who must close it, because this
                // method never disposes it.
                myDataReader = this.RunSqlReturnDr(sqlStr, sqlParams);
            }
            catch (SqlException myException)
            {
                // After logging, control falls through and the null reader is returned.
                this.SetError(myException.ToString());
            }
            return myDataReader;
        }

        /// <summary>
        /// 删除公文
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <returns>0：表示没有删除</returns>
        public int DelDoc(string recordID)
        {
            // Calls a stored procedure, so what a delete actually removes is decided in the
            // database and not here.
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16)
			};

            int rowEffected = 0;
            sqlParams[0].Value = recordID;
            try
            {
                // The count written to rowEffected by the out parameter is replaced on the next
                // line.
                this.RunProcedureRowsAffected("sp_FileFlow_DeleteFile", sqlParams, out rowEffected);
                // Any call that does not throw reports 1, whatever number of rows the procedure
                // touched; a SqlException leaves the initial 0, so the result means "call
                // succeeded" rather than a row count.
                rowEffected = 1;
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowEffected;
        }

        /// <summary>
        /// 发送公文签、会签、核稿
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="sendUserID">发送者UserID</param>
        /// <param name="receiveUserID">接收者UserID</param>
        /// <param name="cType">类别：0、判重；1、签发；2、会签；3、核稿</param>
        /// <returns>0：表示没有发送成功</returns>
        public int PostFile(string recordID, int sendUserID, int receiveUserID, char cType)
        {
            // Parameter order and names must match sp_FileFlow_PostDocument; the array indexes
            // used below depend on this order.
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
				new SqlParameter("@SendUserID", SqlDbType.Int, 4),
				new SqlParameter("@ReceiveUserID", SqlDbType.Int, 4),
				new SqlParameter("@Type", SqlDbType.Char, 2)
			};

            int rowEffected = 0;
            sqlParams[0].Value = recordID;
            sqlParams[1].Value = sendUserID;
            sqlParams[2].Value = receiveUserID;
            // The char type code is sent as a two-character Char parameter, e.g. cType '2' is sent
            // as "2" for a countersign request.
            sqlParams[3].Value = cType;
            try
            {
                // The result is the helper's return value, which is assigned after the out
                // parameter and so takes precedence; 0 remains if a SqlException is caught.
                rowEffected = this.RunProcedureRowsAffected("sp_FileFlow_PostDocument", sqlParams, out rowEffected);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowEffected;
        }

        /// <summary>
        /// 取得公文内容
        /// </summary>
        /// <param name="RecordID">公文处理文号</param>
        /// <returns></returns>
        public DataRow Retrieve(string RecordID)
        {
            // Unlike most methods in this class there is no catch here, so a SqlException from the
            // query reaches the caller.
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16)
			};
            sqlParams[0].Value = RecordID;

            // The query runs outside the try block, so the finally below only protects the row
            // lookup.
            DataSet myDataSet = this.RunSqlReturnDs
                ("SELECT *  FROM DocumentFlow WHERE RecordID=@RecordID", sqlParams, "DocumentFlow");

            try
            {
                // If no row matches the RecordID, Rows[0] throws and the exception propagates;
                // callers get either the first matching row or an exception, never null.
                return myDataSet.Tables[0].Rows[0];
            }
            finally
            {
                // Disposal runs on both the success and the exception path, after the row
                // reference has already been taken for return.
                if (myDataSet != null)
                    myDataSet.Dispose();
            }
        }

        /// <summary>
        /// 显示合稿、核稿、会签公文列表
        /// </summary>
        /// <param name="realName">收稿人</param>
        /// <param name="units">接稿单位</param>
        /// <param name="selType">公文类别：1、核稿；2、会签；3、核稿。</param>
        /// <returns>返回查询结果集 DataSet;发生错误返回null</returns>
		public DataSet GetDraftList(string realName, string units, char selType)
        {
            // Stays null if the procedure call throws, which is the error signal described in the
            // summary.
            DataSet ds = null;
            try
            {
                // RealName and Units narrow the list to one recipient and unit; SelType picks the
                // kind of draft list the procedure returns.
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@RealName", SqlDbType.VarChar, 20),
					new SqlParameter("@Units", SqlDbType.VarChar, 30),
					new SqlParameter("@SelType", SqlDbType.Char, 2)
				};
                sqlParams[0].Value = realName;
                sqlParams[1].Value = units;
                sqlParams[2].Value = selType;
                // The using block is empty, so the DataSet is disposed right after the procedure
                // fills it and before it is returned.
                using (ds = this.RunProcedureReturnDs("sp_FileFlow_GetDraftList", sqlParams, "DocumentFlow"))
                {
                }
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }

            return ds;
        }

        /// <summary>
        /// 返回收文箱、已办文箱、退件箱中的公文
        /// </summary>
        /// <param name="userID">登录用户ID</param>
        /// <param name="selType">类别：1、普通公文；2、查阅公文；3、传真公文；4、内部办公；5、签批文件；6、政府信息；7、制度管理。详见数据库说明。</param>
        /// <param name="whichBox">（"0"是草稿箱，"1"是待办箱，"2"是已办箱，"3"是退件箱。）</param>
        /// <returns></returns>
		public DataSet GetReceiveFile(int userID, char selType, char whichBox)
        {
            // Null is the error result; callers must test for it before reading Tables.
            DataSet ds = null;
            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@UserID", SqlDbType.Int, 4),
					new SqlParameter("@SelType", SqlDbType.Char, 2),
					new SqlParameter("@WhichBox", SqlDbType.Char, 2)
				};
                sqlParams[0].Value = userID;
                sqlParams[1].Value = selType;
                sqlParams[2].Value = whichBox;

                // The subquery finds the RecordIDs assigned to this receiver in
                // DocumentFlow_Status, and the outer query returns the full DocumentFlow rows for
                // them. The selType argument is compared with the Status column. For example,
                // userID 7, selType '1' and whichBox '1' return documents whose status row for
                // user 7 has Status 1 in WhichBox 1.
                ds = this.RunSqlReturnDs("SELECT *  FROM DocumentFlow WHERE  RecordID IN  (SELECT RecordID FROM DocumentFlow_Status WHERE ReceiveUserID=@UserID AND Status=@SelType AND WhichBox=@WhichBox )", sqlParams, "DocumentFlow");
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return ds;
        }

        /// <summary>
        /// 改变公文箱
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="userID">登录用户UserID</param>
        /// <param name="whichBox">"0"是草稿箱，"1"是待办箱，"2"是已办箱，"3"是退件箱</param>
        /// <returns>返回</returns>
        public int ChangeBox(string recordID, int userID, char whichBox)
        {
            // Returns 0 both when no status row matches and when a SqlException was logged, so the
            // two cases look the same to the caller.
            int rowsAffected = 0;
            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
					new SqlParameter("@UserID", SqlDbType.Int, 4),
					new SqlParameter("@WhichBox", SqlDbType.Char, 2)
				};
                sqlParams[0].Value = recordID;
                sqlParams[1].Value = userID;
                sqlParams[2].Value = whichBox;

                // WhichBox is used only as a filter. The statement sets Status to 1 on the
                // matching DocumentFlow_Status rows and leaves the box column as it is.
                rowsAffected = this.RunSqlRowsAffected("UPDATE DocumentFlow_Status SET Status=1 WHERE RecordID=@RecordID AND ReceiveUserID=@UserID AND WhichBox=@WhichBox", sqlParams);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 判断公文是否已经审核
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="sel">类型：1、已否核稿；2、已否会签；3、已否审核；4、已否签发</param>
        /// <returns>包含审核内容及审核人的数据行</returns>
        public DataRow IsTansact(string recordID, string sel)
        {
            // Stays empty when sel is not "1" to "4", because the switch has no default branch.
            string sqlStr = "";
            // Each code selects a content/name column pair from the same row. For example, sel "2"
            // reads HeGaoContent and HeGaoName, and sel "4" reads QianFaContent and QianFaName.
            switch (sel)
            {
                case "1":
                    sqlStr = "SELECT JiaoDuiContent,JiaoDuiName FROM DocumentFlow WHERE RecordID=@RecordID";
                    break;
                case "2":
                    sqlStr = "SELECT HeGaoContent,HeGaoName FROM DocumentFlow WHERE RecordID=@RecordID";
                    break;
                case "3":
                    sqlStr = "SELECT ShenHeContent,ShenHeName FROM DocumentFlow WHERE RecordID=@RecordID";
                    break;
                case "4":
                    sqlStr = "SELECT QianFaContent,QianFaName FROM DocumentFlow WHERE RecordID=@RecordID";
                    break;
            }
            // Two parameters are bound, but none of the four statements refers to @SelType; only
            // @RecordID affects the result.
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
				new SqlParameter("@SelType", SqlDbType.VarChar, 10)
			};
            sqlParams[0].Value = recordID;
            sqlParams[1].Value = sel;

            // No catch surrounds this call, so SQL errors propagate to the caller instead of going
            // to SetError.
            DataSet ds = this.RunSqlReturnDs(sqlStr, sqlParams, "DocumentFlow");

            try
            {
                // Returns the first row of the two-column result; an unknown RecordID makes
                // Rows[0] throw rather than return null.
                return ds.Tables[0].Rows[0];
            }
            finally
            {
                // Runs whether the row lookup succeeded or threw.
                if (ds != null)
                    ds.Dispose();
            }
        }

        /// <summary>
        /// 确认审核
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="transactName">签名者RealName</param>
        /// <param name="transactContent">视图文件名</param>
        /// <param name="selType">类型：1、已否核稿；2、已否会签；3、已否审核；4、已否签发</param>
        /// <returns></returns>
        public int UpdateTransact(string recordID, string transactName,string transactContent , char selType)
        {
            int rowsAffected = 0;
            try
            {
                // TransactContent holds up to 200 characters and TransactName up to 20; longer
                // strings are limited by the declared parameter sizes.
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
					new SqlParameter("@TransactName", SqlDbType.VarChar, 20),
                    new SqlParameter("@TransactContent", SqlDbType.VarChar, 200),
                    new SqlParameter("@SelType", SqlDbType.Char, 2)
				};
                sqlParams[0].Value = recordID;
                sqlParams[1].Value = transactName;
                sqlParams[2].Value = transactContent;
                // The selType code tells sp_FileFlow_UpdateTransact which review step to record;
                // this method applies no rule of its own.
                sqlParams[3].Value = selType;
                // As in PostFile, the helper's return value overwrites the out count, and 0
                // remains after a logged SqlException.
                rowsAffected = this.RunProcedureRowsAffected("sp_FileFlow_UpdateTransact", sqlParams, out rowsAffected);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowsAffected;
        }

        /// <summary>
        /// 登记发文
        /// </summary>
        /// <param name="RecordID">公文处理文号</param>
        /// <param name="UserID">登记人UserID</param>
        /// <param name="FileXuHao">公文序号</param>
        /// <param name="FileFenLeiHao">公文分类号</param>
        /// <param name="FileMiJi">密级</param>
        /// <param name="ZsDanWei">主送单位</param>
        /// <param name="CsDanWei">抄送单位</param>
        /// <param name="ZhenWen">正文</param>
        /// <param name="FuJian">附件</param>
        /// <param name="YsFs">印数（份数）</param>
        /// <param name="ZhuTiCi">主题词</param>
        /// <param name="FaWenZiHao">发文字号</param>
        /// <returns></returns>
        public int FileRegister(string RecordID, int UserID, string FileXuHao, string FileFenLeiHao,
            string FileMiJi, string ZsDanWei, string CsDanWei, string ZhenWen, string FuJian, string YsFs, string ZhuTiCi, string FaWenZiHao)
        {
            int rowEffected = 0;
            // Twelve parameters in the order sp_FileFlow_FileRegister expects; each index
            // assignment below must stay aligned with this array.
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
				new SqlParameter("@UserID", SqlDbType.Int, 4),
				new SqlParameter("@FileXuHao", SqlDbType.VarChar, 10),
				new SqlParameter("@FileFenLeiHao", SqlDbType.VarChar, 10),
				new SqlParameter("@FileMiJi", SqlDbType.Char, 4),
				new SqlParameter("@ZsDanWei", SqlDbType.VarChar, 254),
				new SqlParameter("@CsDanWei", SqlDbType.VarChar, 254),
				new SqlParameter("@ZhenWen", SqlDbType.VarChar, 50),
				new SqlParameter("@FuJian", SqlDbType.VarChar, 50),
				new SqlParameter("@YsFs", SqlDbType.VarChar, 50),
				new SqlParameter("@Entitle", SqlDbType.VarChar, 100),
				new SqlParameter("@FaWenZiHao", SqlDbType.VarChar, 50)
			};
            sqlParams[0].Value = RecordID;
            sqlParams[1].Value = UserID;
            sqlParams[2].Value = FileXuHao;
            sqlParams[3].Value = FileFenLeiHao;
            sqlParams[4].Value = FileMiJi;
            sqlParams[5].Value = ZsDanWei;
            sqlParams[6].Value = CsDanWei;
            sqlParams[7].Value = ZhenWen;
            sqlParams[8].Value = FuJian;
            sqlParams[9].Value = YsFs;
            // The ZhuTiCi argument is bound to the parameter named @Entitle, so renaming either
            // side breaks the procedure call.
            sqlParams[10].Value = ZhuTiCi;
            sqlParams[11].Value = FaWenZiHao;

            try
            {
                // Returns the helper's result, or 0 if registration raised a SqlException.
                rowEffected = this.RunProcedureRowsAffected("sp_FileFlow_FileRegister", sqlParams, out rowEffected);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowEffected;
        }

        /// <summary>
        /// 判断公文是否已经登记
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <returns>以SqlDataReader返回的登记人信息</returns>
        public SqlDataReader FileIsRegister(string recordID)
        {
            // Null signals a logged SqlException; otherwise the caller receives an open reader and
            // must close it.
            SqlDataReader myDataReader = null;
            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@RecordID", SqlDbType.VarChar, 16)
				};
                sqlParams[0].Value = recordID;
                // Only the RegisterName column is read; the caller decides from its value whether
                // the document has been registered.
                myDataReader = this.RunSqlReturnDr("SELECT RegisterName FROM DocumentFlow WHERE RecordID=@RecordID", sqlParams);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return myDataReader;
        }

        /// <summary>
        /// 返回领导批示
        /// </summary>
        /// <param name="RecordID">公文处理文号</param>
        /// <returns>返回领导批示</returns>
        public SqlDataReader RetrieveFileResult(string RecordID)
        {
            // Like FileIsRegister, this returns null on a logged error or an open reader the
            // caller must close.
            SqlDataReader myDataReader = null;
            try
            {
                SqlParameter[] arr = 
				{
					new SqlParameter("@RecordID", SqlDbType.VarChar, 16)
				};
                arr[0].Value = RecordID;

                // Reads from the DocumentFlow_Result table rather than DocumentFlow, and may
                // return several rows for one RecordID.
                myDataReader = this.RunSqlReturnDr("SELECT *  FROM DocumentFlow_Result WHERE RecordID=@RecordID", arr);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return myDataReader;
        }

        /// <summary>
        /// 公文办理
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="realName">办理人RealName</param>
        /// <param name="fileContent">内容</param>
        /// <param name="cType">类别：4、公文传阅；5、公文转发</param>
        /// <returns>返回是否办理成功</returns>
        public bool FileBanLi(string recordID, string realName, string fileContent, char cType)
        {
            // There is no try block here, so exceptions from the procedure reach the caller.
            int rowEffected;
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
				new SqlParameter("@UserName", SqlDbType.VarChar, 20),
				new SqlParameter("@FileContent", SqlDbType.VarChar, 200),
				new SqlParameter("@Type", SqlDbType.Char, 2)
			};
            sqlParams[0].Value = recordID;
            sqlParams[1].Value = realName;
            sqlParams[2].Value = fileContent;
            sqlParams[3].Value = cType;

            // The procedure's return value is ignored; only the affected-row count from the out
            // parameter is used.
            this.RunProcedureRowsAffected("sp_FileFlow_FileBanLi", sqlParams, out rowEffected);
            // Success means exactly one affected row. Zero rows or several rows both give false.
            return (rowEffected == 1);
        }

        /// <summary>
        /// 判断文件是否已经办理
        /// </summary>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="selType">类型：1、判断传阅公文是否办理；2、判断转发公文是否办理</param>
        /// <returns>0：公文已经被办理；1：公文还没有办理</returns>
        public bool FileIsBanLi(string recordID, char selType)
        {
            // The procedure reports its answer through the @IsRegister output parameter and not
            // through the row count.
            int rowEffected;
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
				new SqlParameter("@SelType", SqlDbType.Char, 2),
				new SqlParameter("@IsRegister", SqlDbType.Bit, 1),
			};
            sqlParams[0].Value = recordID;
            sqlParams[1].Value = selType;
            // Marking this parameter as Output before the call is required; without it the
            // procedure's result would not be copied back.
            sqlParams[2].Direction = ParameterDirection.Output;

            this.RunProcedureRowsAffected("sp_FileFlow_FileIsBanLi", sqlParams, out rowEffected);
            // The procedure must assign @IsRegister on every path, because the value is cast
            // directly to bool after the call.
            return (bool)sqlParams[2].Value;
        }

        /// <summary>
        /// 返回与用户单位部门相符合归档设置列表
        /// </summary>
        /// <param name="sType">文档类型，选择该类型的归档设置列出（三种类型）</param>
        /// <param name="classOne">文档1级分类，根据该分类列出相符合的归档设置</param>
        /// <param name="units">单位部门</param>
        /// <returns>返回查询结果集 DataSet;发生错误返回null</returns>
        public DataSet GetGuiDangSet(string sType, string classOne, string units)
        {
            // Null is the error result; a successful call returns the DocumentFlow_GuiDangSet
            // table filled by the procedure.
            DataSet ds = null;
            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@Type", SqlDbType.VarChar, 30),
					new SqlParameter("@WhichClass", SqlDbType.VarChar, 50),
					new SqlParameter("@Units", SqlDbType.VarChar, 30)
				};
                sqlParams[0].Value = sType;
                sqlParams[1].Value = classOne;
                sqlParams[2].Value = units;
                // The procedure filters archive settings by document type, first-level class and
                // unit; the filtering rules are in the database.
                ds = this.RunProcedureReturnDs("sp_FileFlow_GetGuiDangSet", sqlParams, "DocumentFlow_GuiDangSet");
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }

            return ds;
        }

        /// <summary>
        /// 归档设置写入归档设置表中
        /// </summary>
        /// <param name="ClassOne">一级分类名</param>
        /// <param name="ClassTwo">二级分类名</param>
        /// <param name="ClassThree">三级分类名</param>
        /// <param name="units">单位部门</param>
        /// <returns>Exist 判断是否存在相关纪录</returns>
        public bool GuiDangSet(string ClassOne, string ClassTwo, string ClassThree, string units)
        {
            // Like FileIsBanLi, this method has no catch; the row count is collected but only the
            // output flag is returned.
            int rowEffected;
            SqlParameter[] sqlParams = 
			{
				new SqlParameter("@ClassOne", SqlDbType.VarChar, 50),
				new SqlParameter("@ClassTwo", SqlDbType.VarChar, 50),
				new SqlParameter("@ClassThree", SqlDbType.VarChar, 50),
				new SqlParameter("@Units", SqlDbType.VarChar, 30),
				new SqlParameter("@Return", SqlDbType.Bit, 1)
			};
            sqlParams[0].Value = ClassOne;
            sqlParams[1].Value = ClassTwo;
            sqlParams[2].Value = ClassThree;
            sqlParams[3].Value = units;
            // @Return is filled in by sp_FileFlow_GuiDangSet, and its bit value becomes this
            // method's bool result.
            sqlParams[4].Direction = ParameterDirection.Output;

            this.RunProcedureRowsAffected("sp_FileFlow_GuiDangSet", sqlParams, out rowEffected);
            // The procedure must set @Return, because the cast to bool is applied directly to the
            // parameter value.
            return (bool)sqlParams[4].Value;
        }

        /// <summary>
        /// 删除一条归档设置
        /// </summary>
        /// <param name="guiDangID">归档设置ID</param>
        /// <returns>N：删除的行数</returns>
        public int GuiDangSetDel(int guiDangID)
        {
            // Returns the number of deleted setting rows: 1 for an existing ID, 0 for an unknown
            // ID or a logged SqlException.
            int intRows = 0;

            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@GuiDangID", SqlDbType.Int, 4)
				};
                sqlParams[0].Value = guiDangID;
                // Deletes only from DocumentFlow_GuiDangSet by its key; this statement does not
                // touch archived rows in other tables that refer to the ID.
                intRows = this.RunSqlRowsAffected("DELETE FROM DocumentFlow_GuiDangSet WHERE GuiDangID=@GuiDangID", sqlParams);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return intRows;
        }

        /// <summary>
        /// 返回归档箱中公文列表
        /// </summary>
        /// <param name="userID">登录用户ID</param>
        /// <param name="cType">类别：1、已归档；2、未归档</param>
        /// <returns></returns>
        public DataSet GetArchivesFile(int userID, char cType)
        {
            // Null is the error result, as in the other list methods.
            DataSet ds = null;

            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@UserID", SqlDbType.Int, 4),
					new SqlParameter("@Type", SqlDbType.Char, 2)
				};
                sqlParams[0].Value = userID;
                sqlParams[1].Value = cType;
                // The type code selects the archived or the unarchived list inside
                // sp_FileFlow_GetArchivesFile.
                ds = this.RunProcedureReturnDs("sp_FileFlow_GetArchivesFile", sqlParams, "DocumentFlow");
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }

            return ds;
        }

        /// <summary>
        /// 返回符合归档设置的公文并且归档到新的分类数据库中
        /// </summary>
        /// <param name="classOne">文档1级分类</param>
        /// <param name="classTwo">文档2级分类</param>
        /// <param name="classThree">文档3级分类</param>
        /// <param name="recordID">公文处理文号</param>
        /// <param name="userID">登录用户ID</param>
        /// <returns>-1:类和子类之间有名称相同，无法归档;N:符合归档设置及操作员权限的公文数</returns>
        public int FileGuiDang(string classOne, string classTwo, string classThree, string recordID, int userID)
        {
            // Returns the procedure helper's result, or 0 after a logged SqlException.
            int rowEffected = 0;

            try
            {
                SqlParameter[] sqlParams = 
				{
					new SqlParameter("@ClassOne", SqlDbType.VarChar, 50),
					new SqlParameter("@ClassTwo", SqlDbType.VarChar, 50),
					new SqlParameter("@ClassThree", SqlDbType.VarChar, 50),
					new SqlParameter("@RecordID", SqlDbType.VarChar, 16),
					new SqlParameter("@UserID", SqlDbType.Int, 4)
				};
                sqlParams[0].Value = classOne;
                sqlParams[1].Value = classTwo;
                sqlParams[2].Value = classThree;
                sqlParams[3].Value = recordID;
                sqlParams[4].Value = userID;

                // The three class names, the RecordID and the operator's UserID are all passed to
                // the procedure, which decides whether and where the document is archived.
                rowEffected = this.RunProcedureRowsAffected("sp_FileFlow_FileGuiDang", sqlParams, out rowEffected);
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }
            return rowEffected;
        }

        /// <summary>
        /// 按分类查询已归档的公文
        /// </summary>
        /// <param name="classOne">一级分类名称</param>
        /// <param name="classTwo">二级分类名称</param>
        /// <param name="classThree">三级分类名称</param>
        /// <returns>返回查询结果集 DataSet;发生错误返回null</returns>
        public DataSet GetSearchArchivesFile(string classOne, string classTwo, string classThree)
        {
            // Null is returned if the query throws.
            DataSet ds = null;

            try
            {
                SqlParameter[] sqlParams = {
				 new SqlParameter("@ClassOne", SqlDbType.VarChar, 50),
				 new SqlParameter("@ClassTwo", SqlDbType.VarChar, 50),
				 new SqlParameter("@ClassThree", SqlDbType.VarChar, 50)
				   };
                sqlParams[0].Value = classOne;
                sqlParams[1].Value = classTwo;
                sqlParams[2].Value = classThree;

                // Works inward to outward: the settings matching all three class names give
                // GuiDangIDs, those give RecordIDs in DocumentFlow_GuiDangFile, and those give six
                // summary columns from DocumentFlow. If any one class name differs, for example
                // ClassThree, the result is empty.
                ds = this.RunSqlReturnDs("SELECT DocumentID,RecordID,Author,Subject,FileDate,RegisterNameDep FROM DocumentFlow WHERE (RecordID IN (SELECT RecordID FROM DocumentFlow_GuiDangFile WHERE GuiDangID IN (SELECT GuiDangID FROM DocumentFlow_GuiDangSet WHERE ClassOne=@ClassOne AND ClassTwo=@ClassTwo AND ClassThree=@ClassThree )))", sqlParams, "DocumentFlow_File");
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }

            return ds;
        }

        /// <summary>
        /// 按分类查询已归档的公文
        /// </summary>
        /// <param name="mySql">SQL查询语句</param>
        /// <returns>返回查询结果集 DataSet;发生错误返回null</returns>
        public DataSet GetSearchFile(string mySql)
        {
            // Null is returned if the statement throws a SqlException.
            DataSet ds = null;

            try
            {
                // The whole statement text comes from the caller and is run as given. An empty
                // parameter array is passed, so the text cannot contain @ placeholders that expect
                // values.
                ds = this.RunSqlReturnDs(mySql, new SqlParameter[0], "DocumentGuiDangSearch");
            }
            catch (SqlException myException)
            {
                this.SetError(myException.ToString());
            }

            return ds;
        }
    }
}
