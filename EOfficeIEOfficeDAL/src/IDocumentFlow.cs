/*
 * Contract for routed documents keyed by a string recordID rather than an int. It covers drafts,
 * sending, moving between boxes, handling records, registration, and filing into three class
 * levels with searches. Several members take a single char that selects a type or a box.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class DocumentFlow.
    /// </summary>
    public interface IDocumentFlow
    {
        SqlDataReader GetDocumentByRecordID(string recordID);
        int DelDoc(string recordID);
        int PostFile(string recordID, int sendUserID, int receiveUserID, char cType);
        /// <summary>
        /// Retrieve and IsTansact return one DataRow, not a DataSet, so a caller gets a single row
        /// with no table around it.
        /// </summary>
        DataRow Retrieve(string RecordID);
        DataSet GetDraftList(string realName, string units, char selType);
        DataSet GetReceiveFile(int userID, char selType, char whichBox);
        int ChangeBox(string recordID, int userID, char whichBox);
        DataRow IsTansact(string recordID, string sel);
        int UpdateTransact(string recordID, string transactName,string transactContent , char selType);
        /// <summary>
        /// After RecordID and UserID come ten strings in a row, so two swapped values still
        /// compile.
        /// </summary>
        int FileRegister(string RecordID, int UserID, string FileXuHao, string FileFenLeiHao, string FileMiJi, string ZsDanWei, string CsDanWei, string ZhenWen, string FuJian, string YsFs, string ZhuTiCi, string FaWenZiHao);
        SqlDataReader FileIsRegister(string recordID);
        SqlDataReader RetrieveFileResult(string RecordID);
        /// <summary>
        /// FileBanLi, FileIsBanLi and GuiDangSet report through a bool, while most members here
        /// return an int.
        /// </summary>
        bool FileBanLi(string recordID, string realName, string fileContent, char cType);
        bool FileIsBanLi(string recordID, char selType);
        DataSet GetGuiDangSet(string sType, string classOne, string units);
        bool GuiDangSet(string ClassOne, string ClassTwo, string ClassThree, string units);
        int GuiDangSetDel(int guiDangID);
        DataSet GetArchivesFile(int userID, char cType);
        int FileGuiDang(string classOne, string classTwo, string classThree, string recordID, int userID);
        DataSet GetSearchArchivesFile(string classOne, string classTwo, string classThree);
        DataSet GetSearchFile(string mySql);
    }
}
