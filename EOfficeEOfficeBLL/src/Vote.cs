/*
 * Business-layer front for polls: vote topics, their items, per-user vote checks, voter names and
 * comment replies. Every method builds a new EOffice.EOfficeDAL.Vote on the configured connection
 * string and forwards its arguments, so the class keeps no state between calls besides that
 * string. A few methods reshape the DAL answer. Check_Vote and SelectVoteSame reduce a DataSet to
 * the row count of its first table, and SelectReplay adds a numbered floor column to the replies.
 * Methods returning SqlDataReader hand it back open, so closing it is the caller's job.
 */
using System;
using System.Configuration;
using System.Data;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.EOfficeDAL;
namespace EOffice.EOfficeBLL
{
    public sealed class Vote : BizObject
    {
        /// <summary>
        /// Read once per instance from the SQLConnString app setting and passed to each DAL object
        /// this class creates; null if the key is missing.
        /// </summary>
        private string ConnStr;
        public Vote()
        {
            ConnStr = ConfigurationManager.AppSettings["SQLConnString"];
        }
        /// <summary>
        /// 記錄錯誤
        /// </summary>
        /// <param name="ex"></param>
        public void SetError(string ex)
        {
            EOffice.Common.Error errorLog = new EOffice.Common.Error();
            // ex is already a string, so ToString returns the same text, and a null ex throws
            // NullReferenceException here before anything is logged.
            errorLog.Log(ex.ToString() + "/n/r");
        }

        #region 處理vote : Create , Update , Delete ,Select,Check
        public int InsertVote(string Vote_Theme, string Vote_Pattern, string IS_Comments, string Vote_Way, DateTime Release_date, string Expired_date, string Release_person, string Units, string ReleaseUnits, string IS_Expired)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // Release_date travels as a DateTime but Expired_date as a string, so the expiry
            // format is whatever the caller supplies; this layer does no parsing or validation.
            return _vote.InsertVote(Vote_Theme, Vote_Pattern, IS_Comments, Vote_Way, Release_date, Expired_date, Release_person, Units, ReleaseUnits, IS_Expired);
        }

        public int UpdVote(string Vote_ID, string Vote_Theme, string Vote_Pattern, string IS_Comments, string Vote_Way, string Expired_date, string Units)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.UpdVote(Vote_ID, Vote_Theme, Vote_Pattern, IS_Comments, Vote_Way, Expired_date, Units);
        }

        public int InsertPeople(string Item_ID, string VID, string Vote_Name)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.InsertPeople(Item_ID, VID, Vote_Name);
        }
        public int InsertItem(string VID, string Vote_Item, int Vote_Amount)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.InsertItem(VID, Vote_Item, Vote_Amount);
        }
        public int UpdateItem(string VID, string Vote_Item)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.UpdateItem(VID, Vote_Item);
        }
        public DataSet SelectAllVote(DateTime dateNow)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // dateNow is forwarded as the caller gives it; this layer reads no clock of its own.
            return _vote.SelectAllVote(dateNow);
        }
        public DataSet SelectAllVote2(DateTime dateNow, string strVID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectAllVote2(strVID);
        }
        public DataSet SelectAllVote1(DateTime dateNow, string strVID, string userId)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectAllVote1(strVID, userId);
        }
        public System.Data.SqlClient.SqlDataReader SelectVote(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // The reader is returned open and nothing here closes it. The caller must Close it to
            // free the underlying reader.
            return _vote.SelectVote(Vote_ID);
        }
        public DataSet SelectVoteItem(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectVoteItem(Vote_ID);
        }
        public DataSet SelectVotePattern(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectVotePattern(Vote_ID);
        }
        public int UpdateVote(string strSelect, string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // This two-argument UpdateVote passes a selection string with the topic ID. The
            // six-argument overload further down rewrites the topic's fields.
            return _vote.UpdateVote(strSelect, Vote_ID);
        }

        public int Check_Vote(string Vote_ID, int User_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // The DataSet is reduced to the row count of its first table, so 0 means the check
            // query found nothing for this topic and user. A DataSet with no tables throws
            // IndexOutOfRangeException at Tables[0].
            DataSet ds = _vote.CheckVote(Vote_ID, User_ID);
            return ds.Tables[0].Rows.Count;
        }

        public int InsertCheck(string Vote_ID, int User_ID, string Vote_Name)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.InsertCheck(Vote_ID, User_ID, Vote_Name);
        }
        public System.Data.SqlClient.SqlDataReader SelectResult(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // Like SelectVote, this returns the reader still open, and the caller closes it.
            return _vote.SelectResult(Vote_ID);
        }
        public int UpdateVote(string Vote_ID, string Vote_Theme, string Vote_Item, string Vote_Pattern, string IS_Comments, string Expired_date)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.UpdateVote(Vote_ID, Vote_Theme, Vote_Item, Vote_Pattern, IS_Comments, Expired_date);
        }
        public int DeleteVote(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.DeleteVote(Vote_ID);
        }

        public int DeleteCheck(string VID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.DeleteCheck(VID);
        }
        public int DeletePeople(string VID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.DeletePeople(VID);
        }
        public int DelectTopic(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.DeleteTopic(Vote_ID);
        }

        /// <summary>
        /// 創建評論
        /// </summary>
        /// <param name="Vote_ID"></param>
        /// <param name="NickName"></param>
        /// <param name="Content"></param>
        /// <param name="InDate"></param>
        /// <returns></returns>
        public int InsertReplay(string Vote_ID, string NickName, string Content, DateTime InDate)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.InsertReplay(Vote_ID, NickName, Content, InDate);
        }
        /// <summary>
        /// 選擇所有評論
        /// </summary>
        /// <param name="Vote_ID"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectReplay(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // The DAL's rows are numbered here rather than in SQL, so numbering follows whatever
            // order the DAL query returns.
            DataSet ds = _vote.SelectReplay(Vote_ID);
            //新增樓層
            DataColumn add = new DataColumn("floor", typeof(System.String));
            // The new column starts as DBNull in every existing row until the loop fills it. If
            // the table already has a column named floor, Add throws DuplicateNameException.
            ds.Tables[0].Columns.Add(add);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Numbering is 1-based and follows row position: three replies get the values 1, 2
                // and 3, stored as text.
                ds.Tables[0].Rows[i]["floor"] = (i + 1).ToString();
            }
            return ds;
        }

        public DataSet SelectName(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectName(Vote_ID);
        }
        public DataSet SelectVID()
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectVID();
        }
        public DataSet SelectNum(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectNum(Vote_ID);
        }

        public System.Data.SqlClient.SqlDataReader VoteResult(string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // Another open reader returned to the caller, who must close it after reading the
            // results.
            return _vote.VoteResult(Vote_ID);
        }

        public DataSet SelectItemID(string strSelect, string Vote_ID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // strSelect and Vote_ID go to the DAL unchanged; any parsing of strSelect happens
            // there.
            return _vote.SelectItemID(strSelect, Vote_ID);
        }
        public DataSet SelectItemPeople(string ItemID)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectItemPeople(ItemID);
        }
        public DataSet SelectVoteOver(DateTime dateNow)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.SelectVoteOver(dateNow);
        }


        public int UpdateVoteItem(string VID, string Vote_Item, string VoteItem)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // Both the VID and the two item strings are passed through unchanged, with no check
            // that the item exists.
            return _vote.UpdateVoteItem(VID, Vote_Item, VoteItem);
        }


        public int DeleteVoteItem(string VID, string Vote_Item)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            return _vote.DeleteVoteItem(VID, Vote_Item);
        }

        public int SelectVoteSame(string Vote_Theme)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            DataSet ds = _vote.SelectVoteSame(Vote_Theme);
            // Returns the row count of the first table the DAL produces for this theme, 0 when
            // that table is empty.
            return ds.Tables[0].Rows.Count;
        }

        public string strVID(string userid)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // Unlike most lookups here, the DAL answer is already a string and is returned as is.
            return _vote.strVID(userid);
        }

        public int UpdateExpired(DateTime dateNow)
        {
            IVote _vote = new EOffice.EOfficeDAL.Vote(ConnStr);
            // The DAL's integer result is returned untouched; its meaning, such as a count of
            // changed rows, is set by the DAL.
            return _vote.UpdateExpired(dateNow);
        }
        #endregion
    }
}
