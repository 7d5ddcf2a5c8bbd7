/*
 * Contract for document styles and their field descriptions, documents and attachments, posting
 * and signing steps, holiday requests, flow definitions with numbered steps, delegation, and
 * signature and seal images. Most ids are ints, and results come back as DataSet, SqlDataReader,
 * int, string or bool. Every SqlDataReader keeps its connection busy until the caller closes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Document.
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// These three members take the same single string and differ only in result shape: a
        /// disconnected DataSet, an open SqlDataReader the caller must close, or an int.
        /// </summary>
        DataSet execSqlReturnDs(string mySql);
        SqlDataReader execSqlReturnDr(string mySql);
        int execSqlReturnInt(string mySql);
        SqlDataReader GetStyle(int styleID,string units,string sel);
        /// <summary>
        /// AddStyle takes isShare, but UpdateStyle takes styleID first and no isShare, so sharing
        /// can only be changed through SetStyleShare.
        /// </summary>
        int AddStyle(string styleName,string styleRemark,string teamplate,string fileVisualPath,string units,string isShare,int flowIDAttach,int styleTypeID);
        int UpdateStyle(int styleID,string styleName,string styleRemark,string teamplate,string fileVisualPath,string units,int flowIDAttach,int styleTypeID);
        int SetStyleShare(int styleID,string sel);
        SqlDataReader GetStyleIsShare(int styleID);
        int DeleteStyle(int styleID);
        SqlDataReader GetStyleDescription(int styleID);
        SqlDataReader GetDescription(int descriptionID);
        int AddStyleDescription(int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example);
        /// <summary>
        /// Takes descriptionID first, then the same nine parameters as AddStyleDescription. Five
        /// adjacent ints (judged, multiLine, height, width, position) mean a swapped pair compiles
        /// unnoticed.
        /// </summary>
        int UpdateStyleDescription(int descriptionID, int styleID, string fieldName, string fieldDescription, int judged, int multiLine, int height, int width, int position, string example);
        int DeleteStyleDescription(int descriptionID);
        SqlDataReader GetDocumentAttach(int docID);
        int DeleteDraft(int userID,int docID);
        /// <summary>
        /// fileSize is an int, so a size above int.MaxValue (2,147,483,647 bytes) cannot be passed.
        /// </summary>
        int AddAttach(int docID,string fileName,int fileSize,int fileAttribute,string fileVisualPath,string fileAuthor, string fileCatlog,DateTime fileAddedDate);
        int AddDocument(int userID,int styleID,string SQL,byte[] privateSeal,byte[] publicSeal);
        int UpdateDocument(string mySql);
        string GetAttachFileVisualPath(int docID);
        int DeleteAttach(int docID);
        SqlDataReader GetDocumentInfo(int docID);
        DataSet GetDraftList(int userID);
        int PostDocument(int docID,int sendUserID,int receiveUserID,int step,int status,DateTime docExpireDate);
        DataSet GetMyDocument(int userID);
        DataSet GetMyDocumentBySearch(string mySql);
        SqlDataReader GetIsDocumentFinished(int docID,int stepID);
        int GetDocumentMaxStep(int docID);
        int GetStaffNum(int docID,int stepID);
        int GetSingnatureNum(int docID,int StepID);
        SqlDataReader GetSingnatureMes(int docID,int stepID,byte sel);
        /// <summary>
        /// Here the type parameter is a byte, while GetHolidayDetails takes it as a char. The char
        /// literal '1' has code 49, so one value cannot serve both calls without conversion.
        /// </summary>
        bool isHaveHolidayList(int userID,byte type);
        DataSet GetMyDocumentFromOthers(int userID,byte type);
        DataSet GetHolidayDetails(int userID,char type);
        bool HolidayAgree(int typeID,string units);
        int HolidayDissent(int typeID);
        SqlDataReader IsSingnature(int userID,int docID,int step);
        int PostilDocument(int postilID,int docID,int step,string postilContent,int sel,byte[] privateSeal,byte[] publicSeal);
        int PostilFlowDocimentFinish(int postilID,int docID,int step,string postilContent);
        DataSet GetStyleName(string units);
        int DocumentFlowTypeSet(string sType,string units);
        DataSet GetDocumentFlowTypeSet(string sType,string units);
        DataSet GetDocumentFlowTypeSet(string units);
        int DelDocumentFlowTypeSet(int autoID);
        int AddFlowDescription(string title,byte isShare,string viewUserIDs ,string units,string sType);
        DataSet GetFlowDescription(string units);
        int DelFlowDescripiton(int autoID);
        int IsDocumentHaveFlow(int autoID);
        /// <summary>
        /// Overloads the DataSet form that takes units. Passing an int selects this reader form,
        /// which must be closed by the caller.
        /// </summary>
        SqlDataReader GetFlowDescription(int autoID);
        int UpdateFloeDescription(string title,string units,string stype,string userIDs,int autoID);
        DataSet GetFlowStep(int autoID);
        SqlDataReader GetFlowMaxStep(int autoID);
        /// <summary>
        /// AddDocomentFlowSetp and InsertDocumentFlowStep take identical parameter lists (int,
        /// string, int, string, byte), so the compiler cannot catch a call to the wrong one.
        /// </summary>
        int AddDocomentFlowSetp(int descriptionID,string description,int step,string receiverIDs,byte isEnd);
        SqlDataReader GetDocumentFlowStepMes(int autoID);
        int UpdateDocumentFlowStep(string description,string receiverIDs,byte isEnd,int autoID);
        int DelDocumentFlowStep(int autoID);
        int InsertDocumentFlowStep(int descriptionID,string description,int step,string receiverIDs,byte isEnd);
        DataSet GetFlowDescriptionView(string units);
        DataSet GetFlowNameView(string units,string flowType);
        SqlDataReader GetFlowStepMesByStepID(int flowID,int stepID);
        int GetFlowIDAttachIDFromDocumentStyleList(int styleID);
        int InsertFlowDelegate(int flowID,int receiverID,int delegateUserID,DateTime beginDate,DateTime endDate,string status);
        SqlDataReader IsHaveFlowID(int flowID,int receiverID,byte bType);
        /// <summary>
        /// Unlike InsertFlowDelegate, this takes no receiverID or status, so callers cannot pass
        /// new values for them here.
        /// </summary>
        int UpdateFlowDelegate(int delegateID,int flowID,int delegateUserID,DateTime beginDate,DateTime endDate);
        DataSet GetMyDelegateWatchMes(int flowID,byte type);
        int AppendSignaturePic(int userID,string pwd,byte[] pic);
        int UpdateSignaturePic(int userSetID,byte[] pic);
        int AppendSealPic(string units,byte[] sealPic,string sealName);
        int AppendUserSeal(int userID,int sealID,string sealPwd);
        int UpdateUnitsSeal(int sealID,byte[] sealImg);
    }
}
