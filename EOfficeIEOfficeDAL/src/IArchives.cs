/*
 * Contract for personnel archive records keyed by an int userID: a listing query, create and
 * update, a photo reader and single-row retrieval.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Archives.
    /// </summary>
    public interface IArchives
    {
        DataSet GetUserMes(string units, string dept, string selType);
        /// <summary>
        /// Create and Update take the same 25 parameters in the same order, with the photo as a
        /// byte array and userID second to last. Most of them are strings, so swapping two adjacent
        /// values still compiles and callers must match positions exactly.
        /// </summary>
        int Create(string number, string nationality, string iDCard, string nativePlace, string statusOfMarry, string educationalLevel, string speciality, string graduatedWhere, string inDeptDate, string dept, string duty, string statusOfPolitics, string addressOfHome, string phoneOfHome, string email, byte[] photo, string statusOfEducational, string experiencOfWork, string relationOfSociety, string recordOfEncouragement, string statusOfDuty, string recordOftrain, string cMemo, int userID,string isSelImage);
        int Update(string number, string nationality, string iDCard, string nativePlace, string statusOfMarry, string educationalLevel, string speciality, string graduatedWhere, string inDeptDate, string dept, string duty, string statusOfPolitics, string addressOfHome, string phoneOfHome, string email, byte[] photo, string statusOfEducational, string experiencOfWork, string relationOfSociety, string recordOfEncouragement, string statusOfDuty, string recordOftrain, string cMemo, int userID,string isSelImage);
        /// <summary>
        /// Returns an open SqlDataReader that the caller must close to free its connection.
        /// </summary>
        SqlDataReader GetImageMes(int userID);
        DataRow Retrieve(int userID);
    }
}
