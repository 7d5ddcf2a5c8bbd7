/*
 * Declares the Forum business object, a BizObject subclass with only an empty constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using EOffice.Common;

namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// Forum 业务对象
	/// </summary>
	public sealed class Forum: BizObject
	{
		public Forum()
		{

		}
	}
}
