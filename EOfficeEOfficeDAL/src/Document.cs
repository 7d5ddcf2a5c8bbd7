/*
 * Provides the document data access layer. It covers format styles, their field descriptions,
 * attachments, documents and their routing status, postils, holiday requests, flow types, flow
 * descriptions, flow steps, delegations, signatures and seals. Each public method fills a
 * SqlParameter array, passes it with a SQL text or stored procedure name to a DbObject base
 * helper, and returns what comes back: a DataSet, an open SqlDataReader, an int, or a value read
 * from an output parameter. All methods except isHaveHolidayList and HolidayAgree catch only
 * SqlException, log it through SetError and then return their default of null, 0 or an empty
 * string, so a failed call and an empty result look the same to the caller. The class declares no
 * fields; the connection string goes straight to the base constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EOffice.DBUtility;
using EOffice.IEOfficeDAL;

namespace EOffice.EOfficeDAL
{
	/// <summary>
	/// 公文处理接口 v1.1
	/// </summary>
	public class Document : DbObject, IDocument
	
	{

		/// <summary>
		/// Hands the connection string to DbObject; every query below runs through the base helpers
		/// it inherits.
		/// </summary>
		public Document(string newConnectionString) : base(newConnectionString)
		{
		}

		public void SetError(string ex)
		{
			
            // A new Common.Error is created for each message and the text is logged with a fixed
            // suffix appended; every catch block in this class comes here and none rethrows, so
            // the caller only sees the method's default return value.
            Common.Error e = new Common.Error();
            e.Log(ex.ToString() + "/n/r");
		}

		/// <summary>
		///		执行sql语句返回dataset
		/// </summary>
		/// <param name="mySql">sql语句</param>
		/// <returns>返回DataSet</returns>
		public DataSet execSqlReturnDs(string mySql) 
		{
			DataSet ds=null;
			try
			{
                // An empty parameter array is passed because the statement arrives as finished
                // text: nothing from the caller is bound as a parameter, so mySql must already
                // contain every value.
                SqlParameter[] noParameters ={ };
				// "myTable" is the name given to the DataTable inside the returned DataSet.
				ds = base.RunSqlReturnDs(mySql, noParameters, "myTable");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}		
			// Still null when a SqlException was caught, so callers must check for null before
			// touching Tables.
			return ds;
		}



		
		/// <summary>
		///		执行sql语句返回SqlDataread
		/// </summary>
		/// <param name="mySql">sql语句</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader execSqlReturnDr(string mySql) 
		{
			SqlDataReader dr = null;
			try
			{
                SqlParameter[] noParameters = { };
				// The reader is returned open and this method never closes it, so the caller owns
				// it and must close it after reading.
				dr = base.RunSqlReturnDr(mySql, noParameters);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}		
			return dr;
		}

		/// <summary>
		///		执行sql语句返回受影响行数
		/// </summary>
		/// <param name="mySql">sql语句</param>
		/// <returns>返回受影响行数</returns>
		public int execSqlReturnInt(string mySql) 
		{
			int i = 0;
			try
			{
                SqlParameter[] noParameters = { };
				i = base.RunSqlRowsAffected(mySql, noParameters);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}	
			// Returns the affected row count, which is 0 both when nothing matched and when a
			// SqlException was logged.
			return i;
		}

		/// <summary>
		/// 取得格式方案
		/// </summary>
		/// <param name="styleID">类型为0时返回当前用户所属单位所有方案，非0时，返回指定方案</param>
		/// <param name="units">当前用户所属单位</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader GetStyle(int styleID,string units,string sel)
		{
			string mySql="";
			SqlDataReader dr=null;
			// A sel of "1" limits the result to styles owned by the given units; any other value,
			// null included, also admits styles from other units that are marked IsShare='1'.
			if(sel=="1")
			{

				// A styleID of 0 means no particular style: the filter becomes Style_ID <> 0,
				// which keeps every row in the chosen scope. For example, styleID 0 with sel "1"
				// and units "A" lists all of A's styles, while styleID 7 returns at most row 7,
				// and only when it belongs to A (or is shared, when sel is not "1").
				if(styleID==0)
				{
					mySql="SELECT * FROM Document_StyleList WHERE Style_ID <> @StyleID AND Units=@Units";
				}
				else
				{
					mySql="SELECT * FROM Document_StyleList WHERE Style_ID = @StyleID AND Units=@Units";
				}

			}
			else
			{
				if(styleID==0)
				{
					mySql="SELECT * FROM Document_StyleList WHERE Style_ID <> @StyleID AND (Units=@Units OR IsShare='1')";
				}
				else
				{
					mySql="SELECT * FROM Document_StyleList WHERE Style_ID = @StyleID AND (Units=@Units OR IsShare='1')";
				}

			}
			try
			{
                // The same two parameters serve all four query texts, so every branch's SQL has to
                // keep using @StyleID and @Units.
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@Units", SqlDbType.VarChar, 50) };
				parametersDr[0].Value = styleID;
				parametersDr[1].Value = units;
				dr = base.RunSqlReturnDr(mySql, parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return dr;


		}


		/// <summary>
		/// 添加格式方案
		/// </summary>
		/// <param name="styleName">方案名称</param>
		/// <param name="styleRemark">方案说明</param>
		/// <param name="teamplate">模版</param>
		/// <param name="fileVisualPath">配置文件路径</param>
		/// <param name="units">所属单位</param>
		/// <param name="isShare">是否共享</param>
		/// <param name="flowIDAttach">转换流程附件ID</param>
		/// <param name="styleTypeID">方案类型ID</param>
		/// <returns>插入成功则返回格式方案ID</returns>
		public int AddStyle(string styleName,string styleRemark,string teamplate,string fileVisualPath,string units,string isShare,int flowIDAttach,int styleTypeID)
		{
			int StyleID=0;
			
			try
			{
                // The index assignments below depend on this array order; reordering the array
                // without changing the indices would put values into the wrong parameters.
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleName", SqlDbType.VarChar, 50), new SqlParameter("@StyleRemark", SqlDbType.VarChar, 300), new SqlParameter("@Teamplate", SqlDbType.VarChar, 300), new SqlParameter("@FileVisualPath", SqlDbType.VarChar, 300), new SqlParameter("@Units", SqlDbType.VarChar, 50), new SqlParameter("@IsShare", SqlDbType.VarChar, 2), new SqlParameter("@FlowIDAttach", SqlDbType.Int, 4), new SqlParameter("@StyleTypeID", SqlDbType.Int, 4) };
				parametersDr[0].Value = styleName;
				parametersDr[1].Value = styleRemark;
				parametersDr[2].Value = teamplate;
				parametersDr[3].Value = fileVisualPath;
				parametersDr[4].Value = units;
				parametersDr[5].Value = isShare;
				parametersDr[6].Value = flowIDAttach;
				parametersDr[7].Value = styleTypeID;
				// StyleID is passed as the out argument and then also assigned the return value,
				// so the value that survives is what the base call returns, not what it wrote
				// through out. The summary describes that value as the new style ID.
				StyleID = base.RunProcedureRowsAffected("sp_Document_AddStyle", parametersDr, out StyleID);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return StyleID;
		}

		/// <summary>
		/// 修改格式方案
		/// </summary>
		/// <param name="styleID">格式方案ID</param>
		/// <param name="styleName">方案名称</param>
		/// <param name="styleRemark">方案说明</param>
		/// <param name="teamplate">模版文件</param>
		/// <param name="fileVisualPath">配置文件路径</param>
		/// <param name="units">所属单位</param>
		/// <param name="flowIDAttach">转换流程ID</param>
		/// <param name="styleTypeID">方案类型ID</param>
		/// <returns>修改成功则返回大于0的整数</returns>
		public int UpdateStyle(int styleID,string styleName,string styleRemark,string teamplate,string fileVisualPath,string units,int flowIDAttach,int styleTypeID)
		{
			int count=0;
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@StyleName", SqlDbType.VarChar, 50), new SqlParameter("@StyleRemark", SqlDbType.VarChar, 300), new SqlParameter("@Teamplate", SqlDbType.VarChar, 300), new SqlParameter("@FileVisualPath", SqlDbType.VarChar, 300), new SqlParameter("@Units", SqlDbType.VarChar, 50), new SqlParameter("@FlowIDAttach", SqlDbType.Int, 4), new SqlParameter("@StyleTypeID", SqlDbType.Int, 4) };
				parametersDr[0].Value = styleID;
				parametersDr[1].Value = styleName;
				parametersDr[2].Value = styleRemark;
				parametersDr[3].Value = teamplate;
				parametersDr[4].Value = fileVisualPath;
				parametersDr[5].Value = units;
				parametersDr[6].Value = flowIDAttach;
				parametersDr[7].Value = styleTypeID;
				// As in AddStyle, count ends up holding the base call's return value, which
				// replaces whatever the out argument received.
				count = base.RunProcedureRowsAffected("sp_Document_UpdateStyle", parametersDr, out count);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return count;
		}

		/// <summary>
		/// 设置格式方案的是否共享属性
		/// </summary>
		/// <param name="styleID">格式方案ID</param>
		/// <param name="sel">是否共享值，1为共享，0为不共享</param>
		/// <returns>设置成功则返回大于0的整数</returns>
		public int SetStyleShare(int styleID,string sel)
		{
			int count=0;
			string mySql="UPDATE Document_StyleList SET IsShare=@IsShare WHERE Style_ID = @StyleID";
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@IsShare", SqlDbType.VarChar, 2) };
				parametersDr[0].Value =styleID;
				// A null sel is sent as DBNull.Value. Left as null, SqlClient would treat the
				// parameter as not supplied rather than as SQL NULL. This is the only method here
				// that converts null this way.
				parametersDr[1].Value = (object)sel ?? DBNull.Value;
				// Returns 0 when no style has that ID.
				count = base.RunSqlRowsAffected(mySql, parametersDr);		
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}	
			return count;
		}

		/// <summary>
		/// 取得是否共享属性
		/// </summary>
		/// <param name="styleID">格式方案ID</param>
		/// <returns>返回SqlDataReader,如果数据为1则为共享（True），0为不共享（False）</returns>
		public SqlDataReader GetStyleIsShare(int styleID)
		{
			SqlDataReader dr=null;
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4) };
				parametersDr[0].Value =styleID;
				// The reader has a single IsShare column and is empty when the ID does not exist;
				// the caller must close it.
				dr = base.RunSqlReturnDr("SELECT IsShare FROM Document_StyleList WHERE Style_ID=@StyleID", parametersDr);
		
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}	
			return dr;
		}

		/// <summary>
		/// 删除格式方案
		/// </summary>
		/// <param name="styleID">格式方案ID</param>
		/// <returns>删除成功则返回大于0的整数</returns>
		public int DeleteStyle(int styleID)
		{
			int count=0;
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4) };
				parametersDr[0].Value =styleID;
				// Deletes only the style row itself; rows in Document_StyleDescription that carry
				// the same Style_ID are not touched by this statement.
				count = base.RunSqlRowsAffected("DELETE FROM Document_StyleList WHERE Style_ID = @StyleID", parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return count;
		}

		/// <summary>
		/// 获取书写格式说明
		/// </summary>
		/// <param name="styleID">格式方案ID</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader GetStyleDescription(int styleID)
		{
			
			SqlDataReader dr=null;
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4) };
				parametersDr[0].Value = styleID;
				// Rows come back in ascending position order. The gap before WHERE is a tab
				// character inside the string.
				dr = base.RunSqlReturnDr("SELECT * FROM Document_StyleDescription\tWHERE Style_ID = @StyleID ORDER BY position", parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return dr;
		}

		/// <summary>
		/// 指定说明
		/// </summary>
		/// <param name="descriptionID">说明ID</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader GetDescription(int descriptionID)
		{
			SqlDataReader dr=null;
			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@DescriptionID", SqlDbType.Int, 4) };
				parametersDr[0].Value = descriptionID;
				// Looks up one description by its own ID, whereas GetStyleDescription lists all
				// descriptions of a style.
				dr = base.RunSqlReturnDr("SELECT * FROM Document_StyleDescription WHERE Description_ID = @DescriptionID", parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return dr;

		}


        /// <summary>
        /// 添加格式方案的说明
        /// </summary>
        /// <param name="styleID">格式方案ID</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldDescription">字段说明</param>
        /// <param name="judged">是否判别</param>
        /// <param name="multiLine"> 是否多行</param>  
        /// <param name="height">画格式的长度</param>
        /// <param name="width">画格式的长度</param>
        /// <param name="position">字段顺序</param>
        /// <param name="example">示例</param>
        /// <returns>插入成功则返回大于0的整数</returns>
        public int AddStyleDescription(int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example)
		{
			int i=0;

            // The parameters are built outside the try block, and only the procedure call is
            // guarded. @Position has no declared size, which a fixed-width Int does not need.
            SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@FieldName", SqlDbType.VarChar, 100), new SqlParameter("@FieldDescription", SqlDbType.VarChar, 100), new SqlParameter("@Judged", SqlDbType.Int, 4), new SqlParameter("@MultiLine", SqlDbType.Int, 4), new SqlParameter("@Height", SqlDbType.Int, 4), new SqlParameter("@Width", SqlDbType.Int, 4), new SqlParameter("@Position", SqlDbType.Int), new SqlParameter("@Example", SqlDbType.VarChar, 100) };
			parametersDr[0].Value = styleID;
			parametersDr[1].Value = fieldName;
			parametersDr[2].Value = fieldDescription;
			parametersDr[3].Value = judged;
			parametersDr[4].Value = multiLine;
			parametersDr[5].Value = height;
			parametersDr[6].Value = width;
			parametersDr[7].Value = position;
			parametersDr[8].Value = example;

			try
			{
				 // i receives the base call's return value, replacing what the out argument set.
				 i=base.RunProcedureRowsAffected("sp_Document_AddStyleDescription",parametersDr,out i);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;	
		}

        /// <summary>
        /// 修改格式方案的说明
        /// </summary>
        /// <param name="descriptionID">类型标识</param>
        /// <param name="styleID">格式方案ID</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldDescription">字段说明</param>
        /// <param name="judged">是否判别</param>
        /// <param name="multiLine"> 是否多行</param>  
        /// <param name="height">画格式的长度</param>
        /// <param name="width">画格式的长度</param>
        /// <param name="position">字段顺序</param>
        /// <param name="example">示例</param>
        /// <returns>插入成功则返回大于0的整数</returns>
        public int UpdateStyleDescription(int descriptionID, int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example)
		{
			int i=0;

            // Same layout as AddStyleDescription with @DescriptionID put first, so every index
            // below is one higher than in that method.
            SqlParameter[] parametersDr ={ new SqlParameter("@DescriptionID", SqlDbType.Int, 4), new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@FieldName", SqlDbType.VarChar, 100), new SqlParameter("@FieldDescription", SqlDbType.VarChar, 100), new SqlParameter("@Judged", SqlDbType.Int, 4), new SqlParameter("@MultiLine", SqlDbType.Int, 4), new SqlParameter("@Height", SqlDbType.Int, 4), new SqlParameter("@Width", SqlDbType.Int, 4), new SqlParameter("@Position", SqlDbType.Int), new SqlParameter("@Example", SqlDbType.VarChar, 100) };
			parametersDr[0].Value = descriptionID;
			parametersDr[1].Value = styleID;
			parametersDr[2].Value = fieldName;
			parametersDr[3].Value = fieldDescription;
			parametersDr[4].Value = judged;
			parametersDr[5].Value = multiLine;
			parametersDr[6].Value = height;
			parametersDr[7].Value = width;
			parametersDr[8].Value = position;
			parametersDr[9].Value = example;

			try
			{
				i = base.RunProcedureRowsAffected("sp_Document_UpdateStyleDescription",parametersDr,out i);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}

		/// <summary>
		/// 删除格式方案的说明
		/// </summary>
		/// <param name="descriptionID">标识ID</param>
		/// <returns>删除成功则返回大于0的整数</returns>
		public int DeleteStyleDescription(int descriptionID)
		{
			int i=0;

            SqlParameter[] parametersDr ={ new SqlParameter("@DescriptionID", SqlDbType.Int, 4) };
			parametersDr[0].Value = descriptionID;

			try
			{
				// Returns 0 when no description has that ID.
				i =base.RunSqlRowsAffected("DELETE FROM Document_StyleDescription WHERE description_ID = @DescriptionID", parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
			
		}


		/// <summary>
		/// 获取对应的公文附件
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader GetDocumentAttach(int docID)
		{
			SqlDataReader dr =null; 
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4) };
			parametersDr[0].Value = docID;

			try
			{
				// Returns every attachment row of the document; GetAttachFileVisualPath runs the
				// same query but keeps only the first row.
				dr = base.RunSqlReturnDr("SELECT * FROM Document_AttachFile WHERE DocID = @DocID", parametersDr);				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}	
			return dr;
			
		}

		/// <summary>
		/// 删除草稿
		/// </summary>
		/// <param name="userID">用户ID（用来验证删除用户与起草人员是否一样）</param>
		/// <param name="docID">公文ID</param>
		/// <returns>删除成功则返回大于0的整数</returns>
		public int DeleteDraft(int userID,int docID)
		{
			int i=0;
            // Whether a draft is removed for the given userID is decided inside
            // sp_Document_DeleteDraft; this method only passes both IDs along.
            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@DocID", SqlDbType.Int, 4) };
			parametersDr[0].Value = userID;
			parametersDr[1].Value = docID;

			try
			{
				// i ends up holding the base call's return value.
				i = base.RunProcedureRowsAffected("sp_Document_DeleteDraft",parametersDr,out i);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}
		/// <summary>
		/// 增加附件
		/// </summary>
		/// <param name="docID">文档ID</param>
		/// <param name="fileName">附件名称</param>
		/// <param name="fileSize">附件大小</param>
		/// <param name="fileAttribute">附件属性，1为成品文档，2为底稿，3为资料</param>
		/// <param name="fileVisualPath">附件虚拟路径包括文件名称</param>
		/// <param name="fileAuthor">附件上传者ID</param>
		/// <param name="fileCatlog">附件类型，配置文件，模版文件等，程序中指定</param>
		/// <param name="fileAddedDate">附件上传日期</param>
		/// <returns>插入成功则返回大于0的整数</returns>
		public int AddAttach(int docID,string fileName,int fileSize,int fileAttribute,string fileVisualPath,string fileAuthor,
			string fileCatlog,DateTime fileAddedDate)
		{
			int i=0;

            // The declared widths (255 for name and path, 20 for author, 30 for catalog) bound the
            // text columns; fileAuthor is sent as text even though the summary calls it an ID.
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@FileName", SqlDbType.VarChar, 255), new SqlParameter("@FileSize", SqlDbType.Int, 4), new SqlParameter("@FileAttribute", SqlDbType.Int, 4), new SqlParameter("@FileVisualPath", SqlDbType.VarChar, 255), new SqlParameter("@FileAuthor", SqlDbType.VarChar, 20), new SqlParameter("@FileCatlog", SqlDbType.VarChar, 30), new SqlParameter("@FileAddedDate", SqlDbType.DateTime, 8) };
			parametersDr[0].Value =docID;
			parametersDr[1].Value =fileName;
			parametersDr[2].Value =fileSize;
			parametersDr[3].Value =fileAttribute;
			parametersDr[4].Value =fileVisualPath;
			parametersDr[5].Value =fileAuthor;
			parametersDr[6].Value =fileCatlog;
			parametersDr[7].Value =fileAddedDate;

			try
			{
				// The column list and the VALUES list are in the same order; the brackets around
				// FILENAME only quote that identifier.
				i =base.RunSqlRowsAffected("INSERT INTO Document_AttachFile (DOCID,[FILENAME],FILESIZE,FILEATTRIBUTE, " +
					"FILEVISUALPATH,FILEAUTHOR,FILECATLOG,FILEADDEDDATE) VALUES (@DocID,@FileName,@FileSize,@FileAttribute," +
					"@FileVisualPath,@FileAuthor,@FileCatlog,@FileAddedDate)",parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			
			return i;
		}


		/// <summary>
		/// 添加公文
		/// </summary>
		/// <param name="userID">公文建立者ID</param>
		/// <param name="styleID">格式方案ID</param>
		/// <param name="SQL">sql插入语句</param>
		/// <param name="privateSeal">私章</param>
		/// <param name="publicSeal">公章</param>
		/// <returns></returns>
		public int AddDocument(int userID,int styleID,string SQL,byte[] privateSeal,byte[] publicSeal)
		{
			int i=0;

            // The fourth constructor argument of @SQL is the SourceColumn name used by data
            // adapters, not the parameter's value; the value is assigned from SQL a few lines
            // below.
            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@StyleID", SqlDbType.Int, 4), new SqlParameter("@SQL", SqlDbType.NText, 4000, SQL), new SqlParameter("@PrivateSeal", SqlDbType.Image), new SqlParameter("@PublicSeal", SqlDbType.Image) };

			parametersDr[0].Value=userID;
			parametersDr[1].Value=styleID;
			// The whole insert statement travels as text inside a procedure parameter; what is
			// executed with it is decided by sp_Document_AddDocument.
			parametersDr[2].Value=SQL;
			// The seal arrays are Image parameters without a declared size, so the size is taken
			// from each array.
			parametersDr[3].Value=privateSeal;
			parametersDr[4].Value=publicSeal;

			try
			{
				// i holds the base call's return value, which replaces the out value.
				i =base.RunProcedureRowsAffected("sp_Document_AddDocument",parametersDr,out i);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		///  修改公文
		/// </summary>
		/// <param name="mySql">sql语句</param>
		/// <returns></returns>
		public int UpdateDocument(string mySql)
		{
			int i=0;

            // The caller's statement text is bound as a VarChar of declared size 3000 and given to
            // sp_Document_UpdateDocument.
            SqlParameter[] parametersDr ={ new SqlParameter("@MySql", SqlDbType.VarChar, 3000) };

			parametersDr[0].Value=mySql;

			try
			{
				i =base.RunProcedureRowsAffected("sp_Document_UpdateDocument",parametersDr,out i);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 生成方案附件的虚拟路径
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <returns>返回类似下面的路径/eoffice/日期(yyyy-MM-dd)/方案名_文档ID.doc</returns>
		public string GetAttachFileVisualPath(int docID)
		{
			string tempPath="";
			SqlDataReader dr =null; 
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4) };
			parametersDr[0].Value = docID;

			try
			{
				dr = base.RunSqlReturnDr("SELECT * FROM Document_AttachFile WHERE DocID = @DocID", parametersDr);
				// Only the first row is read. When a document has several attachments, which row
				// comes first is not fixed because the query has no ORDER BY; with no rows the
				// method returns "".
				if (dr.Read())
				{tempPath=dr["FileVisualPath"].ToString();}
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			finally
			{
				// Closing in finally means the reader does not stay open after the method returns,
				// even when Read throws.
				dr.Close();
			}

			return tempPath;
		}

		/// <summary>
		/// 删除附件
		/// </summary>
		/// <param name="docID"></param>
		/// <returns>删除成功则返回大于0的整数</returns>
		public int DeleteAttach(int docID)
		{
			int i=0;

            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4) };
			parametersDr[0].Value = docID;

			try
			{
				// Removes all attachment rows of the document at once; the result is how many were
				// deleted.
				i =base.RunSqlRowsAffected("DELETE FROM Document_AttachFile WHERE DocID = @DocID", parametersDr);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 获取公文详细信息
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <returns>返回SqlDataReader</returns>
		public SqlDataReader GetDocumentInfo(int docID)
		{
			SqlDataReader dr=null;
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4) };
			parametersDr[0].Value=docID;

			try
			{
				// The comma joins with conditions in WHERE act as inner joins: no row comes back
				// unless the document has a style-details row and its builder exists in
				// Accounts_Users. Several detail rows with the same doc_id give one result row
				// each.
				dr = base.RunSqlReturnDr("SELECT a.doc_added_date,c.realname,b.* FROM Document_File a,Document_StyleDetails b,Accounts_Users c WHERE a.doc_id = b.doc_id and c.userid = a.doc_builder_id and a.doc_id = @DocID", parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}

		/// <summary>
		/// 获取指定用户的草稿列表
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <returns>返回DataSet</returns>
		public DataSet GetDraftList(int userID)
		{
			DataSet ds=null;

            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4) };
			parametersDr[0].Value=userID;

			try 
			{
				// "Document_File" only names the DataTable in the returned DataSet; the procedure
				// decides what is actually queried.
				ds= base.RunProcedureReturnDs("sp_Document_GetDraftList",parametersDr,"Document_File");
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
		}

		/// <summary>
		/// 拟定公文流程
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <param name="sendUserID">发送文人ID</param>
		/// <param name="receiveUserID">接收人ID</param>
		/// <param name="step">步骤</param>
		/// <param name="status"> 当前状态:0作为草稿1发送，2接收，3已阅,4转批,5转呈5会签,6传阅</param>
		/// <param name="docExpireDate">公文过期日期</param>
		/// <returns></returns>
		public int PostDocument(int docID,int sendUserID,int receiveUserID,int step,int status,DateTime docExpireDate)
		{
			int i=0;
            // @ID at index 5 is made an output parameter below; its value, not a row count,
            // becomes the method's result.
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@SendUserID", SqlDbType.Int, 4), new SqlParameter("@ReceiveUserID", SqlDbType.Int, 4), new SqlParameter("@Step", SqlDbType.Int, 4), new SqlParameter("@Status", SqlDbType.Int, 4), new SqlParameter("@ID", SqlDbType.Int, 4), new SqlParameter("@DocExpireDate", SqlDbType.DateTime, 8) };
			parametersDr[0].Value =docID;
			parametersDr[1].Value =sendUserID;
			parametersDr[2].Value =receiveUserID;
			parametersDr[3].Value =step;
			parametersDr[4].Value =status;
			parametersDr[5].Direction=ParameterDirection.Output;
			parametersDr[6].Value=docExpireDate;
			try 
			{
				// The row count goes into i through out, and the next line then replaces it.
				base.RunProcedureRowsAffected("sp_Document_PostDocument",parametersDr,out i);
				// The result is whatever the procedure wrote to @ID; the cast expects an int
				// there.
				i=(int)parametersDr[5].Value;

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 获取与用户相对应的公文列表
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <returns></returns>
		public DataSet GetMyDocument(int userID)
		{
			DataSet ds=null;

            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4) };
			parametersDr[0].Value = userID;

			try 
			{
				// Returns the procedure's rows in a table named Document_File, or null after a
				// logged SqlException.
				ds= base.RunProcedureReturnDs("sp_Document_GetMyDocument",parametersDr,"Document_File");
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
		}

		/// <summary>
		/// 获取文件通过查询
		/// </summary>
		/// <param name="mySql">查询的sql语句</param>
		/// <returns></returns>
		public DataSet GetMyDocumentBySearch(string mySql)
		{
			DataSet ds=null;

			try
			{
                SqlParameter[] noParameters ={ };
				// Runs caller-built search text as is, like execSqlReturnDs, but names the result
				// table Document_File.
				ds = base.RunSqlReturnDs(mySql, noParameters, "Document_File");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
		}

		/// <summary>
		/// 查询本步骤是否已完成
		/// </summary>
		/// <param name="docID"></param>
		/// <param name="stepID"></param>
		/// <returns></returns>
		public SqlDataReader GetIsDocumentFinished(int docID,int stepID)
		{
			SqlDataReader dr=null;
            SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@StepID", SqlDbType.Int, 4) };

			parametersDr[0].Value=docID;
			parametersDr[1].Value=stepID;

			try
			{
				// A row appears only when a status row for this step has Status 3 and the same
				// receiver has left a postil at the same step; both tables are filtered by @DocID.
				// An empty reader means no receiver of that step meets both conditions.
				dr =base.RunSqlReturnDr("SELECT a.Status,a.Step,b.PostilerID,b.PostilDate,b.PostilContent FROM " +
					" Document_Status a,Document_Postil b WHERE a.DocID=@DocID and b.DocID=@DocID and a.Status=3 and a.Step=b.Step and a.Step=@StepID and b.PostilerID=a.ReceiveUserID",parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}

		/// <summary>
		/// 获取对应文档的最高步骤
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <returns></returns>
		public int GetDocumentMaxStep(int docID)
		{
            SqlDataReader dr = null;
			int maxStep=0;

			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4) };
				parametersDr[0].Value=docID;

				// MAX over no rows still yields one row, holding NULL, which the IsDBNull check
				// below turns into 0.
				dr =base.RunSqlReturnDr("SELECT Max(Step) AS MaxStep FROM Document_Status WHERE DocID=@DocID",parametersDr);
				
				if (dr.Read())
				{
					// For example, status rows at steps 1, 2 and 3 give 3, and a document with no
					// status rows gives 0, the same value a failed query leaves.
					if (!Convert.IsDBNull(dr["MaxStep"]))
					{
						// The cast expects the Step column to come back as int.
						maxStep=(int)dr["MaxStep"];
					}
				}
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			finally
			{
				dr.Close();
			}

			return maxStep;
		}

		/// <summary>
		/// 获取一步骤中总经办理人个数
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <param name="stepID">步骤ID</param>
		/// <returns></returns>
		public int GetStaffNum(int docID,int stepID)
		{
            SqlDataReader dr = null;
			int staffNum=0;

			try
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@StepID", SqlDbType.Int, 4) };
				parametersDr[0].Value=docID;
				parametersDr[1].Value=stepID;

				// Count(*) always returns exactly one non-null row, so a step with three status
				// rows gives 3 and an unknown step gives 0.
				dr =base.RunSqlReturnDr("SELECT Count(*) AS MaxNum FROM Document_Status WHERE DocID=@DocID AND Step=@StepID",parametersDr);
				
				if (dr.Read())
				{
					if (!Convert.IsDBNull(dr["MaxNum"]))
					{
						staffNum=(int)dr["MaxNum"];
					}
				}
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			finally
			{
				dr.Close();
			}
			return staffNum;
		}

		/// <summary>
		/// 获取处理者留言的个数
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <param name="StepID">步骤ID</param>
		/// <returns></returns>
		public int GetSingnatureNum(int docID,int StepID)
		{
            SqlDataReader dr = null;
			int staffNum=0;
			try
			{
                SqlParameter[] parametersDr={new SqlParameter("@DocID",SqlDbType.Int,4), new SqlParameter("@StepID", SqlDbType.Int, 4) };
				parametersDr[0].Value=docID;
				parametersDr[1].Value=StepID;

				// Same shape as GetStaffNum, counting Document_Postil rows for the step instead of
				// Document_Status rows.
				dr =base.RunSqlReturnDr("SELECT Count(*) AS MaxNum FROM Document_Postil WHERE DocID=@DocID AND Step=@StepID",parametersDr);
				
				if (dr.Read())
				{
					if (!Convert.IsDBNull(dr["MaxNum"]))
					{
						staffNum=(int)dr["MaxNum"];
					}
				}
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			finally
			{
				dr.Close();
			}

			return staffNum;
		}

		/// <summary>
		/// 获取体现处理者信息的留言内容
		/// </summary>
		/// <param name="docID">公文ID</param>
		/// <param name="stepID">步骤ID</param>
		/// <param name="sel">用户查看者的小于等于3级别（3级处理者，2级主管，1级最高管理者）</param>
		/// <returns></returns>
		public SqlDataReader GetSingnatureMes(int docID,int stepID,byte sel)
		{
			SqlDataReader dr=null;
            // @Sel is declared as Bit, so the byte sel is sent as a bit value.
            SqlParameter[] parametersDr = { new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@StepID", SqlDbType.Int, 4), new SqlParameter("@Sel", SqlDbType.Bit, 1) };
			parametersDr[0].Value=docID;
			parametersDr[1].Value=stepID;
			parametersDr[2].Value=sel;

			try
			{
				// Returns the procedure's result set as an open reader that the caller must close.
				dr =base.RunProcedureReturnDr("sp_Document_GetSingnatureMes",parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}


			return dr;
		}

		/// <summary>
		/// 是否已申请了信息
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="type">0：年休假，1:加班申请，2：补休申请</param>
		/// <returns></returns>
		public bool isHaveHolidayList(int userID,byte type)
		{
			int Num;//不起作用的变量
            SqlParameter[] parametersDr ={ new SqlParameter("@IsTrue",SqlDbType.Bit,1), new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@Type", SqlDbType.TinyInt, 1) };
			// @IsTrue is an output parameter, and its value is unboxed to bool after the call, so
			// the procedure has to set it.
			parametersDr[0].Direction=ParameterDirection.Output;
			parametersDr[1].Value= userID;
			parametersDr[2].Value=type;

			// This call is not wrapped in try/catch, so a SqlException propagates to the caller.
			// The count written to Num is discarded.
			base.RunProcedureRowsAffected("sp_Document_GetIsHolidayList",parametersDr,out Num);

			// The answer comes from the output parameter, not from any returned rows.
			return (bool)parametersDr[0].Value;
			
		}
	
		/// <summary>
		/// 获取远端公文
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="type">0：接受，1：发送</param>
		/// <returns></returns>
		public DataSet GetMyDocumentFromOthers(int userID,byte type)
		{DataSet ds=null;

            // type goes into a Bit parameter, matching the two documented values 0 and 1.
            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@Type", SqlDbType.Bit, 1) };
			parametersDr[0].Value = userID;
			parametersDr[1].Value = type;

			try 
			{
				ds= base.RunProcedureReturnDs("sp_Document_GetMyDocumentFromOthers",parametersDr,"Document_File");
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
		}

		/// <summary>
		/// 获取请假，调休，加班申请
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="type">'年休假'，'调休'，'加班申请'</param>
		/// <returns></returns>
		public DataSet GetHolidayDetails(int userID,char type)
		{
			DataSet ds=null;

            // The single char is sent as a Char parameter declared with size 4.
            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@Type", SqlDbType.Char, 4) };
			parametersDr[0].Value = userID;
			parametersDr[1].Value = type;

			try 
			{
				ds= base.RunProcedureReturnDs("sp_Document_GetHolidayDetails",parametersDr,"WorkAttendence_HolidayData");
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
			
		}

		/// <summary>
		/// 处理加班和调休
		/// </summary>
		/// <param name="typeID">类型ID</param>
		/// <param name="units">单位</param>
		/// <returns></returns>
		public bool HolidayAgree(int typeID,string units)
		{
			int Num;//不起作用的变量
            SqlParameter[] parametersDr ={ new SqlParameter("@TypeID", SqlDbType.Int, 4), new SqlParameter("@Units", SqlDbType.VarChar, 50) };
			parametersDr[0].Value= typeID;
			parametersDr[1].Value=units;

			// Also unguarded, so a SqlException reaches the caller. Num receives the base call's
			// out value.
			base.RunProcedureRowsAffected("sp_WA_HolidayAgree",parametersDr,out Num);

			// True only when that out value is exactly 1; 0 and 2 both give false.
			return Num==1;//结果
		}

		/// <summary>
		/// 处理反对请假
		/// </summary>
		/// <param name="typeID">类型Id</param>
		/// <returns></returns>
		public int HolidayDissent(int typeID)
		{ 
			int i=0;

            SqlParameter[] parametersDr ={ new SqlParameter("@TypeID", SqlDbType.Int, 4) };
			parametersDr[0].Value = typeID;
			try
			{
				// Marks the request refused by setting Status to 1, storing a fixed refusal text
				// and stamping AdviceDate with the server's current time. Returns 0 when no row
				// has that ID.
				i =base.RunSqlRowsAffected("UPDATE WorkAttendence_HolidayData SET " +
					" Status=1,AdviceContent='不同意',AdviceDate=GETDATE() WHERE [ID]=@TypeID",parametersDr);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 查看是否签名
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="docID">公文ID</param>
		/// <param name="step">步骤</param>
		/// <returns></returns>
		public SqlDataReader IsSingnature(int userID,int docID,int step)
		{
			SqlDataReader dr =null;

            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@Step", SqlDbType.Int, 4) };
			parametersDr[0].Value = userID;
			parametersDr[1].Value = docID;
			parametersDr[2].Value = step;
			try
			{
				// The reader is empty when the user has no status row for that document and step;
				// otherwise it holds one Status per matching row.
				dr =base.RunSqlReturnDr("SELECT Status FROM Document_Status WHERE ReceiveUserID=@UserID AND DocID=@DocID " +
					"AND Step=@Step",parametersDr);				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}


			return dr;
		}

		/// <summary>
		/// 处理公文签署
		/// </summary>
		/// <param name="postilID">用户ID</param>
		/// <param name="docID">公文ID</param>
		/// <param name="step">步骤ID</param>
		/// <param name="postilContent">签注意见</param>
		/// <param name="sel">gsel|psel  8421: 公章|激活接收日期|私章|激活发送日期</param>
		/// <param name="privateSeal">私章</param>
		/// <param name="publicSeal">公章</param>
		/// <returns></returns>
		public int PostilDocument(int postilID,int docID,int step,string postilContent,int sel,byte[] privateSeal,byte[] publicSeal)
		{
			int i=0;

            // @PostilContent is Text with no declared size, so the comment is not bound to a fixed
            // width.
            SqlParameter[] parametersDr = { new SqlParameter("@PostilerID", SqlDbType.Int, 4), new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@Step", SqlDbType.Int, 4), new SqlParameter("@PostilContent", SqlDbType.Text), new SqlParameter("@Sel", SqlDbType.Int, 4), new SqlParameter("@PrivateSeal", SqlDbType.Image), new SqlParameter("@PublicSeal", SqlDbType.Image) };
			parametersDr[0].Value=postilID;
			parametersDr[1].Value=docID;
			parametersDr[2].Value=step;
			parametersDr[3].Value=postilContent;
			// sel is passed through unchanged; its bits are read inside
			// sp_Document_PostilDocument.
			parametersDr[4].Value=sel;
			parametersDr[5].Value=privateSeal;
			parametersDr[6].Value=publicSeal;

			try 
			{
				// i holds the base call's return value.
				i =base.RunProcedureRowsAffected("sp_Document_PostilDocument",parametersDr,out i);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}


		/// <summary>
		/// 处理公文完成流程
		/// </summary>
		/// <param name="postilID">用户ID</param>
		/// <param name="docID">文档ID</param>
		/// <param name="step">发送步骤</param>
		/// <param name="postilContent">签注意见</param>
		/// <returns></returns>
		public int PostilFlowDocimentFinish(int postilID,int docID,int step,string postilContent)
		{
			int i=0;

            SqlParameter[] parametersDr = { new SqlParameter("@PostilerID", SqlDbType.Int, 4), new SqlParameter("@DocID", SqlDbType.Int, 4), new SqlParameter("@Step", SqlDbType.Int, 4), new SqlParameter("@PostilContent", SqlDbType.Text) };
			parametersDr[0].Value=postilID;
			parametersDr[1].Value=docID;
			parametersDr[2].Value=step;
			parametersDr[3].Value=postilContent;
			try 
			{
				// i holds the base call's return value, replacing the out value.
				i =base.RunProcedureRowsAffected("sp_Document_PostilFlowDocimentFinish",parametersDr,out i);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}
		/// <summary>
		/// 得到分会的所有的文档方案
		/// </summary>
		/// <param name="units">单位</param>
		/// <returns></returns>
		public DataSet GetStyleName(string units)
		{
			DataSet ds=null;

            SqlParameter[] parametersDr = { new SqlParameter("@Units", SqlDbType.VarChar, 50) };
			parametersDr[0].Value=units;

			try 
			{
				// Returns only the style names of the given units, without the shared styles of
				// other units that GetStyle can include.
				ds =base.RunSqlReturnDs("SELECT Style_Name FROM Document_StyleList WHERE Units=@Units",parametersDr,"GetStyleName");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
			
		}

	#region 流程类型
		/// <summary>
		/// 添加流程类型
		/// </summary>
		/// <param name="sType">流程类型</param>
		/// <param name="units">公司单位</param>
		/// <returns></returns>
		public int DocumentFlowTypeSet(string sType,string units)
		{
			int i=0;
			// This code does no duplicate check before inserting, so a repeated FlowType and Units
			// pair is stored unless the table itself rejects it.
			string SqlCmd="INSERT INTO Document_FlowType (FlowType,Units) VALUES (@FlowType,@Units)";		
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowType", SqlDbType.VarChar, 50), new SqlParameter("@Units", SqlDbType.VarChar, 50) };

			parametersDr[0].Value=sType;
			parametersDr[1].Value=units;

			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 获取流程类型列表
		/// </summary>
		/// <param name="sType">流程类型</param>
		/// <param name="units">公司单位</param>
		/// <returns></returns>
		public DataSet GetDocumentFlowTypeSet(string sType,string units)
		{
			DataSet ds=null;
			// Matches both type and units, newest rows first (AutoID descending).
			string SqlCmd="SELECT * FROM  Document_FlowType WHERE FlowType=@FlowType AND Units=@Units " +
				" ORDER BY AutoID Desc";
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowType", SqlDbType.VarChar, 50), new SqlParameter("@Units", SqlDbType.VarChar, 50) };

			parametersDr[0].Value=sType;
			parametersDr[1].Value=units;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetDocumentFlowTypeSet");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}

		/// <summary>
		/// 获取流程类型列表
		/// </summary>
		/// <param name="units">公司单位</param>
		/// <returns></returns>
		public DataSet GetDocumentFlowTypeSet(string units)
		{
			DataSet ds=null;
			// Overload without sType that lists all flow types of the units, newest first.
			string SqlCmd="SELECT * FROM  Document_FlowType WHERE Units=@Units ORDER BY AutoID Desc";
            SqlParameter[] parametersDr ={ new SqlParameter("@Units", SqlDbType.VarChar, 50) };

			parametersDr[0].Value=units;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetDocumentFlowTypeSet");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}
	

		/// <summary>
		/// 删除流程类型
		/// </summary>
		/// <param name="autoID">流程类型自动标识</param>
		/// <returns></returns>
		public int DelDocumentFlowTypeSet(int autoID)
		{
			int i=0;
			// Deletes by AutoID alone, without checking for style rows that still refer to it;
			// IsDocumentHaveFlow gives that count.
			string SqlCmd="DELETE FROM Document_FlowType WHERE AutoID=@AutoID";
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value=autoID;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

	#endregion 流程类型
	#region 流程说明
		/// <summary>
		/// 添加流程描述
		/// </summary>
		/// <param name="title">流程描述标题</param>
		/// <param name="isShare">建立者是否可见：1可见，0不可见</param>
		/// <param name="viewUserIDs">拥有可得看流程描述的人员ID</param>
		/// <param name="units">公司单位</param>
		/// <param name="sType">流程类型</param>
		/// <returns></returns>
		public int AddFlowDescription(string title,byte isShare,string viewUserIDs ,string units,string sType)
		{
			int i=0;
			string SqlCmd="INSERT INTO Document_FlowDescription (Title,isShare,ViewUserIDs,Units,sType) " +
				"VALUES (@Title,@IsShare,@ViewUserIDs,@Units,@sType)";

            // @IsShare is Bit, so the byte isShare is sent as a bit; @ViewUserIDs holds the whole
            // list of user IDs as one string of declared size 6000.
            SqlParameter[] parametersDr ={ new SqlParameter("@Title", SqlDbType.VarChar, 50), new SqlParameter("@IsShare", SqlDbType.Bit, 1), new SqlParameter("@ViewUserIDs", SqlDbType.VarChar, 6000), new SqlParameter("@Units", SqlDbType.VarChar, 50), new SqlParameter("@sType", SqlDbType.VarChar, 50) };
			parametersDr[0].Value=title;
			parametersDr[1].Value=isShare;
			parametersDr[2].Value=viewUserIDs;
			parametersDr[3].Value=units;
			parametersDr[4].Value=sType;

			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 获取流程描述
		/// </summary>
		/// <param name="units">公司单位</param>
		/// <returns></returns>
		public DataSet GetFlowDescription(string units)
		{
			DataSet ds=null;
			// All descriptions of the units, newest first.
			string SqlCmd="SELECT * FROM  Document_FlowDescription WHERE Units=@Units ORDER BY AutoID Desc";
            SqlParameter[] parametersDr ={ new SqlParameter("@Units", SqlDbType.VarChar, 50) };
			parametersDr[0].Value=units;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetFlowDescription");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}

		/// <summary>
		/// 删除流程描述
		/// </summary>
		/// <param name="autoID">流程描述自动标识</param>
		/// <returns></returns>
		public int DelFlowDescripiton(int autoID)
		{
			int i=0;
			// Deletes only the description row; its steps in Document_FlowSet, keyed by
			// DescriptionID, are not removed by this statement.
			string SqlCmd="DELETE FROM Document_FlowDescription WHERE AutoID=@AutoID";
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value=autoID;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 判断是否有文件对应此流程类型
		/// </summary>
		/// <param name="autoID">流程ID</param>
		/// <returns></returns>
		public int IsDocumentHaveFlow(int autoID)
		{
			int i=0;
			string SqlCmd="SELECT Count(*) AS DocumentCount FROM Document_StyleList WHERE FlowIDAttach=@AutoID";
			try 
			{
                SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
				parametersDr[0].Value=autoID;
				// The inner try/finally starts only once the reader exists, so Close runs only on
				// a reader that was actually returned, and it still runs if Read or the cast
				// throws.
				SqlDataReader dr=base.RunSqlReturnDr(SqlCmd,parametersDr);
				try
				{
					if(dr.Read())
					{
						// For example, two styles whose FlowIDAttach equals autoID give 2, and 0
						// means no style refers to it.
						i=(int)dr["DocumentCount"];
					}
				}
				finally
				{			
					dr.Close();
				}

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 取得流程描述
		/// </summary>
		/// <param name="autoID">流程描述自动ID</param>
		/// <returns></returns>
		public SqlDataReader GetFlowDescription(int autoID)
		{	
			// Overload by AutoID that returns at most one description row in an open reader for
			// the caller to close.
			string SqlCmd="SELECT * FROM  Document_FlowDescription WHERE AutoID=@AutoID";
            SqlDataReader dr = null;
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value=autoID;

			try 
			{
				dr=base.RunSqlReturnDr(SqlCmd,parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}

		/// <summary>
		/// 更新流程描述
		/// </summary>
		/// <param name="title">流程描述标题</param>
		/// <param name="units">公司单位</param>
		/// <param name="stype">流程类型</param>
		/// <param name="userIDs">人员ID</param>
		/// <param name="autoID">流程描述自动ID</param>
		/// <returns></returns>
		public int UpdateFloeDescription(string title,string units,string stype,string userIDs,int autoID)
		{
			int i=0;
			// Updates title, units, type and viewer list but not isShare, which only
			// AddFlowDescription sets.
			string SqlCmd="UPDATE Document_FlowDescription SET Title=@Title,Units=@Units,SType=@SType,ViewUserIDs=@UserIDs " +
				"WHERE AutoID=@AutoID";
            SqlParameter[] parametersDr ={ new SqlParameter("@Title", SqlDbType.VarChar, 100), new SqlParameter("@Units", SqlDbType.VarChar, 50), new SqlParameter("@sType", SqlDbType.VarChar, 50), new SqlParameter("@UserIDs", SqlDbType.VarChar, 6000), new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value=title;
			parametersDr[1].Value=units;
			parametersDr[2].Value=stype;
			parametersDr[3].Value=userIDs;
			parametersDr[4].Value=autoID;

			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

	#endregion 流程说明
	#region 流程步骤
		/// <summary>
		/// 获取流程步骤
		/// </summary>
		/// <param name="autoID">流程描述自动ID</param>
		/// <returns></returns>
		public DataSet GetFlowStep(int autoID)
		{
			DataSet ds=null;
			// All steps of one flow description, ordered by ascending Step.
			string SqlCmd="SELECT * FROM  Document_FlowSet WHERE DescriptionID=@AutoID ORDER BY Step";
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value=autoID;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetFlowStep");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}

		/// <summary>
		/// 获取最大的步骤
		/// </summary>
		/// <param name="autoID">流程描述自动ID</param>
		/// <returns></returns>
		public SqlDataReader GetFlowMaxStep(int autoID)
		{
			// An aggregate without GROUP BY always returns one row; Step is NULL when the
			// description has no steps yet, and the caller must handle that.
			string SqlCmd="SELECT MAX(Step) AS Step FROM  Document_FlowSet WHERE DescriptionID=@AutoID";

            SqlDataReader dr = null;
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value =autoID;

			try 
			{
				dr=base.RunSqlReturnDr(SqlCmd,parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}

		/// <summary>
		/// 增加流程步骤
		/// </summary>
		/// <param name="descriptionID">流程描述自动ID</param>
		/// <param name="description">步骤备注</param>
		/// <param name="step">步骤</param>
		/// <param name="receiverIDs">接收人ID</param>
		/// <param name="isEnd">是否是流程结束</param>
		/// <returns></returns>
		public int AddDocomentFlowSetp(int descriptionID,string description,int step,string receiverIDs,byte isEnd)
		{
			int i=0;
			// Inserts a row at the given step number directly, without touching other steps;
			// InsertDocumentFlowStep goes through a stored procedure instead.
			string SqlCmd="INSERT INTO Document_FlowSet (DescriptionID,Description,Step,ReceiverIDs,isEnd) " +
				"VALUES (@DescriptionID,@Description,@Step,@ReceiverIDs,@isEnd)";
            SqlParameter[] parametersDr ={ new SqlParameter("@DescriptionID", SqlDbType.Int, 4), new SqlParameter("@Description", SqlDbType.VarChar, 100), new SqlParameter("@Step", SqlDbType.Int, 4), new SqlParameter("@ReceiverIDs", SqlDbType.VarChar, 6000), new SqlParameter("@isEnd", SqlDbType.Bit, 1) };
			parametersDr[0].Value =descriptionID;
			parametersDr[1].Value =description;
			parametersDr[2].Value =step;
			parametersDr[3].Value =receiverIDs;
			parametersDr[4].Value =isEnd;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}

		/// <summary>
		/// 取得文档流程步骤信息
		/// </summary>
		/// <param name="autoID">流程步骤自动ID</param>
		/// <returns></returns>
		public SqlDataReader GetDocumentFlowStepMes(int autoID)
		{
			string SqlCmd="SELECT * FROM  Document_FlowSet WHERE AutoID=@AutoID";
            SqlDataReader dr = null;
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID", SqlDbType.Int, 4) };
			parametersDr[0].Value =autoID;

			try 
			{
				dr=base.RunSqlReturnDr(SqlCmd,parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;

		}

		/// <summary>
		/// 更新流程步骤
		/// </summary>
		/// <param name="description">流程步骤备注</param>
		/// <param name="receiverIDs">接受人员ID</param>
		/// <param name="isEnd">是否是流程结束</param>
		/// <param name="autoID">自动ID</param>
		/// <returns></returns>
		public int UpdateDocumentFlowStep(string description,string receiverIDs,byte isEnd,int autoID)
		{
			int i=0;
			// Only description, receivers and the end flag change here; Step and DescriptionID
			// keep their values.
			string SqlCmd="UPDATE Document_FlowSet SET Description=@Description,ReceiverIDs=@ReceiverIDs,IsEnd=@IsEnd " +
				"WHERE AutoID=@AutoID";			
            SqlParameter[] parametersDr ={ new SqlParameter("@Description", SqlDbType.VarChar, 100), new SqlParameter("@ReceiverIDs", SqlDbType.VarChar, 6000), new SqlParameter("@IsEnd", SqlDbType.Bit, 1), new SqlParameter("@AutoID", SqlDbType.Int, 4) };

			parametersDr[0].Value=description;
			parametersDr[1].Value=receiverIDs;
			parametersDr[2].Value=isEnd;
			parametersDr[3].Value=autoID;

			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 删除流程步骤
		/// </summary>
		/// <param name="autoID">流程步骤自动ID</param>
		/// <returns></returns>
		public int DelDocumentFlowStep(int autoID)
		{
			int i=0;
            SqlParameter[] parametersDr ={ new SqlParameter("@AutoID",SqlDbType.Int,4)};
			parametersDr[0].Value =autoID;

			try 
			{
				// i holds the base call's return value from sp_Document_FlowDelStep.
				i=base.RunProcedureRowsAffected("sp_Document_FlowDelStep",parametersDr,out i);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}
		/// <summary>
		/// 插入流程步骤
		/// </summary>
		/// <param name="descriptionID">流程描述ID</param>
		/// <param name="description">流程描述备注</param>
		/// <param name="step">流程步骤</param>
		/// <param name="receiverIDs">接受者人员ID</param>
		/// <param name="isEnd">是否是结束步骤</param>
		/// <returns></returns>
		public int InsertDocumentFlowStep(int descriptionID,string description,int step,string receiverIDs,byte isEnd)
		{
			int i=0;
            SqlParameter[] parametersDr ={ new SqlParameter("@DescriptionID", SqlDbType.Int, 4), new SqlParameter("@Description", SqlDbType.VarChar, 100), new SqlParameter("@Step", SqlDbType.Int, 4), new SqlParameter("@ReceiverIDs", SqlDbType.VarChar, 6000), new SqlParameter("@isEnd", SqlDbType.Bit, 1) };
			parametersDr[0].Value =descriptionID;
			parametersDr[1].Value =description;
			parametersDr[2].Value =step;
			parametersDr[3].Value =receiverIDs;
			parametersDr[4].Value =isEnd;
			try 
			{
				// i holds the base call's return value from sp_Document_FlowInsertStep.
				i=base.RunProcedureRowsAffected("sp_Document_FlowInsertStep",parametersDr,out i);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}

	#endregion 流程步骤
	#region 流程视图
		/// <summary>
		/// 获取流程树视图描述
		/// </summary>
		/// <param name="units">公司单位</param>
		/// <returns></returns>
		public DataSet GetFlowDescriptionView(string units)
		{
			DataSet ds=null;
			// DISTINCT yields each flow type of the units once; GetFlowNameView then lists the
			// titles under one type.
			string SqlCmd="SELECT DISTINCT(sType) FROM Document_FlowDescription WHERE Units=@Units";
            SqlParameter[] parametersDr ={ new SqlParameter("@Units", SqlDbType.VarChar, 50) };
			parametersDr[0].Value=units;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetFlowDescriptionView");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}
		/// <summary>
		/// 获取流程树视图的描述名
		/// </summary>
		/// <param name="units">公司单位</param>
		/// <param name="flowType">流程类型</param>
		/// <returns></returns>
		public DataSet GetFlowNameView(string units,string flowType)
		{
			DataSet ds=null;
			// AutoID comes back with each title so it can be passed to GetFlowStep or
			// GetFlowDescription(int).
			string SqlCmd="SELECT AutoID,Title FROM Document_FlowDescription WHERE Units=@Units AND sType=@sType";
            SqlParameter[] parametersDr ={ new SqlParameter("@Units", SqlDbType.VarChar, 50), new SqlParameter("@sType", SqlDbType.VarChar, 50) };
			parametersDr[0].Value=units;
			parametersDr[1].Value=flowType;

			try 
			{
				ds=base.RunSqlReturnDs(SqlCmd,parametersDr,"GetFlowNameView");

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return ds;
		}

		/// <summary>
		/// 根据步骤取得流程步骤
		/// </summary>
		/// <param name="flowID">流程ID</param>
		/// <param name="stepID">步骤</param>
		/// <returns></returns>
		public SqlDataReader GetFlowStepMesByStepID(int flowID,int stepID)
		{
			// Finds a step by description ID and step number rather than by AutoID; the reader is
			// empty when that step does not exist.
			string SqlCmd="SELECT * FROM  Document_FlowSet WHERE DescriptionID=@FlowID AND Step=@Step";
            SqlDataReader dr = null;
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowID", SqlDbType.Int, 4), new SqlParameter("@Step", SqlDbType.Int, 4) };
			parametersDr[0].Value=flowID;
			parametersDr[1].Value=stepID;

			try 
			{
				dr=base.RunSqlReturnDr(SqlCmd,parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}
	#endregion 流程视图
	#region 流程转换
		/// <summary>
		/// 获取对应方案的信息
		/// </summary>
		/// <param name="styleID">方案ID</param>
		/// <returns></returns>
		public int GetFlowIDAttachIDFromDocumentStyleList(int styleID)
		{
			int i=0;
			SqlDataReader dr =null; 
            SqlParameter[] parametersDr ={ new SqlParameter("@StyleID", SqlDbType.Int, 4) };
			parametersDr[0].Value=styleID;

			try
			{
				// Returns 0 when no style has that ID.
				dr = base.RunSqlReturnDr("SELECT FlowIDAttach FROM Document_StyleList WHERE Style_ID = @StyleID", parametersDr);
				if (dr.Read())
				{
					// The cast expects FlowIDAttach to come back as int.
					i=(int)dr["FlowIDAttach"];
				}
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			finally
			{dr.Close();}

			return i;
		}


	#endregion 流程转换
	#region 流程转审
		
		/// <summary>
		/// 添加流程转审
		/// </summary>
		/// <param name="flowID">流程描述ID</param>
		/// <param name="receiverID">接收人ID</param>
		/// <param name="delegateUserID">转审人ID</param>
		/// <param name="beginDate">开始时间</param>
		/// <param name="endDate">结束时间</param>
		/// <param name="status">状态：有效或者无效</param>
		/// <returns></returns>
		public int InsertFlowDelegate(int flowID,int receiverID,int delegateUserID,DateTime beginDate,DateTime endDate,string status)
		{
			int i=0;
            // @Status is NVarChar here, while most text parameters in this class are VarChar.
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowID", SqlDbType.Int, 4), new SqlParameter("@ReceiverID", SqlDbType.Int, 4), new SqlParameter("@DelegateUserID", SqlDbType.Int, 4), new SqlParameter("@BeginDate", SqlDbType.DateTime, 8), new SqlParameter("@EndDate", SqlDbType.DateTime, 8), new SqlParameter("@Status", SqlDbType.NVarChar, 10) };
			parametersDr[0].Value =flowID;
			parametersDr[1].Value =receiverID;
			parametersDr[2].Value =delegateUserID;
			parametersDr[3].Value =beginDate;
			parametersDr[4].Value =endDate;
			parametersDr[5].Value =status;
			try 
			{
				i=base.RunSqlRowsAffected("INSERT INTO Document_Delegate (FlowID,ReceiverID,DelegateUserID,BeginDate,EndDate,Status) VALUES (@FlowID,@ReceiverID,@DelegateUserID,@BeginDate,@EndDate,@Status)",parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return i;
		}

		/// <summary>
		/// 查看是否有流程ID
		/// </summary>
		/// <param name="flowID">流程描述ID</param>
		/// <param name="receiverID">主管人ID</param>
		/// <param name="bType">0查看所有，1查看有效的</param>
		/// <returns></returns>
		public SqlDataReader IsHaveFlowID(int flowID,int receiverID,byte bType)
		{
			SqlDataReader dr =null; 
			string SqlCmd="";
			// A bType of 0 checks every delegation; any other value, not only 1, keeps only rows
			// whose Status equals the fixed literal.
			if(bType==0)
			{
				SqlCmd="SELECT DelegateID FROM Document_Delegate WHERE FlowID=@FlowID AND ReceiverID=@ReceiverID";
			}
			else
			{
				SqlCmd="SELECT DelegateID FROM Document_Delegate WHERE FlowID=@FlowID AND ReceiverID=@ReceiverID AND Status='正常'";
			}
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowID", SqlDbType.Int, 4), new SqlParameter("@ReceiverID", SqlDbType.Int, 4) };
			parametersDr[0].Value =flowID;
			parametersDr[1].Value =receiverID;

			try
			{
				// The reader holds one DelegateID per matching row, and an empty reader means no
				// such delegation exists.
				dr = base.RunSqlReturnDr(SqlCmd, parametersDr);
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}

			return dr;
		}

		/// <summary>
		/// 更新流程 
		/// </summary>
		/// <param name="delegateID">转审流程ID</param>
		/// <param name="flowID">流程操作类型ID</param>
		/// <param name="delegateUserID">转审人ID</param>
		/// <param name="beginDate">开始时间</param>
		/// <param name="endDate">结束时间</param>
		/// <returns></returns>
		public int UpdateFlowDelegate(int delegateID,int flowID,int delegateUserID,DateTime beginDate,DateTime endDate)
		{
			int i=0;
			// ReceiverID and Status are not changed here; only flow, delegate user and the date
			// range are.
			string SqlCmd="UPDATE Document_Delegate SET FlowID=@FlowID,DelegateUserID=@DelegateUserID" +
				",BeginDate=@BeginDate,EndDate=@EndDate WHERE DelegateID=@DelegateID";
            SqlParameter[] parametersDr ={ new SqlParameter("@DelegateID", SqlDbType.Int, 4), new SqlParameter("@FlowID", SqlDbType.Int, 4), new SqlParameter("@DelegateUserID", SqlDbType.Int, 4), new SqlParameter("@BeginDate", SqlDbType.DateTime, 8), new SqlParameter("@EndDate", SqlDbType.DateTime, 8) };
			parametersDr[0].Value =delegateID;
			parametersDr[1].Value =flowID;
			parametersDr[2].Value =delegateUserID;
			parametersDr[3].Value =beginDate;
			parametersDr[4].Value =endDate;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 获取自己的文档
		/// </summary>
		/// <param name="flowID">流程描述ID</param>
		/// <param name="type">4 查看所有文档 5：查看流程中的文档</param>
		/// <returns></returns>
		public DataSet GetMyDelegateWatchMes(int flowID,byte type)
		{
			DataSet ds=null;
            // The byte type is sent as a Char parameter of size 4.
            SqlParameter[] parametersDr ={ new SqlParameter("@FlowID", SqlDbType.Int, 4), new SqlParameter("@Type", SqlDbType.Char, 4) };

			parametersDr[0].Value=flowID;
			parametersDr[1].Value=type;

			try 
			{
				ds= base.RunProcedureReturnDs("sp_Document_GetMyDocumentWatch",parametersDr,"GetMyDelegateWatchMes");
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return ds;
		}
	#endregion 流程转审

	#region 电子印章
		/// <summary>
		/// 保存或更新个人签名
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="pwd">密码</param>
		/// <param name="pic">签名的图片（字节）</param>
		/// <returns></returns>
		public int AppendSignaturePic(int userID,string pwd,byte[] pic)
		{
			int i=0;
			// Always inserts a new row; changing the picture of an existing row goes through
			// UpdateSignaturePic with its UserSetID.
			string SqlCmd="INSERT INTO EOffice_UserSet (SignatureUserID,UserSetPwd,SignaturePic) " +
				"VALUES (@SignatureUserID,@UserSetPwd,@SignaturePic)";
            SqlParameter[] parametersDr ={ new SqlParameter("@SignatureUserID", SqlDbType.Int, 4), new SqlParameter("@UserSetPwd", SqlDbType.VarChar, 200), new SqlParameter("@SignaturePic", SqlDbType.Image) };
			parametersDr[0].Value =userID;
			parametersDr[1].Value =pwd;
			parametersDr[2].Value =pic;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 更新签名
		/// </summary>
		/// <param name="userSetID">用户设置ID</param>
		/// <param name="pic">签名的图片（字节）</param>
		/// <returns></returns>
		public int UpdateSignaturePic(int userSetID,byte[] pic)
		{
			int i=0;
			// Returns 0 when no row has that UserSetID.
			string SqlCmd="UPDATE EOffice_UserSet SET SignaturePic=@SignaturePic WHERE UserSetID=@UserSetID";
            SqlParameter[] parametersDr ={ new SqlParameter("@UserSetID", SqlDbType.Int, 4), new SqlParameter("@SignaturePic", SqlDbType.Image) };
			parametersDr[0].Value =userSetID;
			parametersDr[1].Value =pic;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}
		

		/// <summary>
		/// 添加单位公章
		/// </summary>
		/// <param name="units">所属单位</param>
		/// <param name="sealPic">印章图片（字节）</param>
		/// <param name="sealName">印章文件名</param>
		/// <returns></returns>
		public int AppendSealPic(string units,byte[] sealPic,string sealName)
		{int i=0;

            // Units and seal name are NVarChar here, unlike the VarChar units used elsewhere in
            // this class.
            SqlParameter[] parametersDr ={ new SqlParameter("@Units", SqlDbType.NVarChar, 50), new SqlParameter("@SealImg", SqlDbType.Image), new SqlParameter("@SealName", SqlDbType.NVarChar, 50) };
			parametersDr[0].Value=units;
			parametersDr[1].Value=sealPic;
			parametersDr[2].Value=sealName;
			try 
			{
				// i holds the base call's return value.
				i =base.RunProcedureRowsAffected("sp_Document_AppendSealPic",parametersDr,out i);
				
			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 保存或更新个人印章
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="sealID">印章ID</param>
		/// <param name="sealPwd">密码</param>
		/// <returns></returns>
		public int AppendUserSeal(int userID,int sealID,string sealPwd)
		{
			int i=0;
			// Links a user to an existing seal ID by inserting a new row every time.
			string SqlCmd="INSERT INTO EOffice_UserSeal (UserID,SealID,SealPwd) " +
				"VALUES (@UserID,@SealID,@SealPwd)";
            SqlParameter[] parametersDr ={ new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@SealID", SqlDbType.Int, 4), new SqlParameter("@SealPwd", SqlDbType.VarChar, 50) };
			parametersDr[0].Value =userID;
			parametersDr[1].Value =sealID;
			parametersDr[2].Value =sealPwd;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;
		}

		/// <summary>
		/// 更新印章
		/// </summary>
		/// <param name="sealID">印章ID</param>
		/// <param name="sealImg">印章图片（字节）</param>
		/// <returns></returns>
		public int UpdateUnitsSeal(int sealID,byte[] sealImg)
		{
			int i=0;
			// Replaces only the image; returns 0 when no seal has that SealID.
			string SqlCmd="UPDATE EOffice_UnitsSeal SET SealImg=@SealImg WHERE SealID=@SealID";
            SqlParameter[] parametersDr ={ new SqlParameter("@SealID", SqlDbType.Int, 4), new SqlParameter("@SealImg", SqlDbType.Image) };
			parametersDr[0].Value =sealID;
			parametersDr[1].Value =sealImg;
			try 
			{
				i=base.RunSqlRowsAffected(SqlCmd,parametersDr);

			}
			catch(SqlException e1)
			{
				SetError(e1.ToString());
			}
			return i;		
		}

	#endregion
	}
}
