/*
 * Wraps SQL Server access for derived classes, running stored procedures or text SQL and returning
 * affected row counts, a procedure's return code, an open data reader or a filled DataSet. Each
 * public-facing Run method sets the shared Connection field first, and only then builds its
 * command through the private Build helpers, which bind the command to whatever that field holds
 * at that moment. Most methods open and dispose their own connection. The reader methods leave it
 * open for the caller.
 */
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 說明：封裝了數據庫實現操作，提供對象方法，供其它類繼承。
/// </summary>
namespace EOffice.DBUtility
{
	public abstract class DbObject
	{
		/// <summary>
		/// Shared by every call on the instance and replaced by each Run method, so the Build
		/// helpers must run only after it has been assigned.
		/// </summary>
		protected SqlConnection Connection;
		private string connectionString;

		public DbObject( string newConnectionString )
		{
			connectionString = newConnectionString;
		}

		protected string ConnectionString
		{
			get
			{
				return connectionString;
			}
		}

		// ////////////////////////////////////////////////////////辅助方法
		// ///////////////////////////////////////////////////////////////
		private SqlCommand BuildIntCommand( string storedProcName, IDataParameter[] parameters )
		{
			SqlCommand command = BuildQueryCommand(storedProcName, parameters);
			// Captures the integer from the procedure's RETURN statement. RunProcedureRowsAffected
			// reads it back by this exact name.
			command.Parameters.Add(new SqlParameter("ReturnValue",
				SqlDbType.Int, 4, ParameterDirection.ReturnValue,
				false, 0, 0, string.Empty, DataRowVersion.Default, null));
			return command;
		}

		/// <summary>
		/// 创建 SqlCommand 对象实例
		/// </summary>
		/// <param name="storedProcName">存储过程名</param>
		/// <param name="parameters">存储过程参数</param>
		/// <returns>SqlCommand 对象实例</returns>
		private SqlCommand BuildQueryCommand( string storedProcName, IDataParameter[] parameters )
		{
			SqlCommand command = new SqlCommand( storedProcName , Connection );
			command.CommandType = CommandType.StoredProcedure;


			// Each element is cast to SqlParameter, so any other IDataParameter type throws
			// InvalidCastException, and a null array throws at the foreach. A parameter attached
			// here cannot be added to a second command while it still belongs to this one.
			foreach (SqlParameter parameter in parameters )
			{
				command.Parameters.Add( parameter );
			}
			return command;
		}

		/// <summary>
		/// 创建 SqlCommand 对象实例
		/// </summary>
		/// <param name="strSql">Sql语句</param>
		/// <param name="parameters">参数</param>
		/// <returns>SqlCommand 对象实例</returns>
		private SqlCommand BuildQueryCommandBySql(string strSql, IDataParameter[] parameters )
		{
			SqlCommand command = new SqlCommand( strSql , Connection );
			command.CommandType = CommandType.Text;
			
			foreach (SqlParameter parameter in parameters )
			{
				command.Parameters.Add( parameter );
			}
			return command;
		}

		protected int RunProcedureRowsAffected( string storedProcName , IDataParameter[] parameters , out int rowsAffected )
		{
			// The connection is assigned before the command is built because BuildIntCommand binds
			// the command to the Connection field.
			using ( Connection = new SqlConnection( connectionString ) )
			using ( SqlCommand command = BuildIntCommand( storedProcName , parameters ) )
			{				
				Connection.Open();
				rowsAffected = command.ExecuteNonQuery();
				// The return parameter is filled only after execution. rowsAffected is -1 when the
				// procedure reports no counts, for example under SET NOCOUNT ON.
				return (int) command.Parameters[ "ReturnValue" ].Value;
			}
		}

		/// <summary>
		/// 执行返回受影响行数的sql
		/// </summary>
		protected int RunSqlRowsAffected( string strSql , IDataParameter[] parameters )
		{
			using ( Connection = new SqlConnection( connectionString ) )
			using ( SqlCommand command = BuildQueryCommandBySql( strSql , parameters ) )
			{				
				Connection.Open();
				int rowsAffected = command.ExecuteNonQuery();
				return rowsAffected;
			}
		}

		/// <summary>
		/// 执行返回受影响行数的sql
		/// </summary>
		/// <param name="strSql">传入的sql语句</param>
		/// <returns>受影响的行数</returns>
		protected int RunSqlRowsAffected( string strSql )
		{
			using ( Connection = new SqlConnection( connectionString ) )
			using ( SqlCommand command = new SqlCommand( strSql , Connection ) )
			{	
				command.CommandType = CommandType.Text;
				Connection.Open();
				int rowsAffected = command.ExecuteNonQuery();
				return rowsAffected;
			}
		}
		
		/// <summary>
		/// 封装公共方法：
		/// <para>①，运行 procedure 并返回 sqlDataReader 。</para>
		/// </summary>
		/// <param name="storedProcName">存储过程名</param>
		/// <param name="parameters">存储过程参数</param>
		/// <returns>sqlDataReader 对象</returns>
		protected SqlDataReader RunProcedureReturnDr( string storedProcName , IDataParameter[] parameters )
		{
			// The connection is not disposed here. CommandBehavior.CloseConnection closes it when
			// the caller closes the returned reader, so callers must close or dispose it.
			Connection = new SqlConnection( connectionString );
            Connection.Open();
			using (SqlCommand command = BuildQueryCommand( storedProcName , parameters ) )
			{
				command.CommandType = CommandType.StoredProcedure;
				
				return command.ExecuteReader( CommandBehavior.CloseConnection );
			}
		}

		protected SqlDataReader RunSqlReturnDr( string strSql , IDataParameter[] parameters )
		{
			Connection = new SqlConnection( connectionString );
			SqlCommand command = BuildQueryCommandBySql( strSql , parameters );
			try
			{
				Connection.Open();
				command.CommandType = CommandType.Text;
				
				// Disposing the command in the finally block leaves this reader usable. The
				// connection stays open until the reader is closed.
				SqlDataReader dr = command.ExecuteReader( CommandBehavior.CloseConnection );
				return dr;
			}
			finally
			{
				if(command!=null)
					command.Dispose();
			}

		}
		
		/// <summary>
		/// 封装公共方法：
		/// <para>②，运行 procedure 并返回 dataSet 。</para>
		/// </summary>
		/// <param name="storedProcName">存储过程名</param>
		/// <param name="parameters">存储过程参数</param>
		/// <returns>dataSet 对象</returns>
		protected DataSet RunProcedureReturnDs( string storedProcName , IDataParameter[] parameters , string tableName )
		{
			using ( Connection = new SqlConnection( connectionString ) )
			{
				DataSet dataSet = new DataSet();
				Connection.Open();
				using ( SqlDataAdapter sqlDA = new SqlDataAdapter() )
				{
					sqlDA.SelectCommand = BuildQueryCommand( storedProcName , parameters );
					 // Fill adds or fills a table named tableName. Because the connection is
					 // already open, Fill leaves it open until the outer using disposes it.
					 sqlDA.Fill( dataSet , tableName );
				}
				return dataSet;
			}
		}

		protected DataSet RunSqlReturnDs( string sqlStr , IDataParameter[] parameters , string tableName )
		{
			using ( Connection = new SqlConnection( connectionString ) )
			{
				DataSet dataSet = new DataSet();
				Connection.Open();
				using (SqlDataAdapter sqlDA = new SqlDataAdapter())
				{
					sqlDA.SelectCommand = BuildQueryCommandBySql( sqlStr, parameters );
					// Same pattern as the procedure variant, except the SQL text runs as
					// CommandType.Text with the given parameters.
					sqlDA.Fill(dataSet, tableName);
				}
				return dataSet;
			}
		}
		
		/// <summary>
		/// 封装公共方法：
		/// <para>③，运行 procedure 并填充传入的 dataSet 。</para>
		/// </summary>
		/// <param name="storedProcName">存储过程名</param>
		/// <param name="parameters">存储过程参数</param>
		protected void RunProcedure( string storedProcName , IDataParameter[] parameters , DataSet dataSet , string tableName )
		{
			// Requires Connection to be assigned already, because this method does not create one.
			// The command built here also carries the ReturnValue parameter, which is never read.
			// The connection is closed explicitly rather than disposed.
			Connection.Open();
			SqlDataAdapter sqlDA = new SqlDataAdapter();
			sqlDA.SelectCommand = BuildIntCommand( storedProcName , parameters );
			sqlDA.Fill( dataSet , tableName );
            Connection.Close();
		}
	}
}
