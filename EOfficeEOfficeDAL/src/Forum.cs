/*
 * Defines a Forum data class over DbObject that holds only its connection string, plus the same
 * SetError logging helper as EOfficer.
 */
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.DBUtility;

namespace EOffice.EOfficeDAL
{
	public class Forum :DbObject,IForum
	
	{
		public Forum(string newConnectionString):base(newConnectionString){}
		
		//设定错误日志
		public void SetError(string ex)
		{
			Error myError=new Error();
			myError.Log(ex.ToString()+ "/n/r");
		}
	}
}
