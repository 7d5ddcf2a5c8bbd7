using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Resource.
    /// </summary>
    public interface IResource
    {
    }
}
