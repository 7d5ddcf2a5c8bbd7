/*
 * Declares vote operations: creating a vote and its items, recording who chose which item,
 * checking whether a user has voted, replies, results and expiry. Vote and item keys are passed as
 * strings throughout, while users appear as int User_ID in CheckVote and InsertCheck and as a
 * string in SelectAllVote1 and strVID.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace EOffice.IEOfficeDAL
{
    /// <summary>
    /// What the BLL calls on the data access class Vote.
    /// </summary>
    public interface IVote
    {
        /// <summary>
        /// Release_date is a DateTime but Expired_date is a string, so the caller formats the
        /// expiry itself.
        /// </summary>
        int InsertVote(string Vote_Theme,string Vote_Pattern,string IS_Comments,string Vote_Way,DateTime Release_date,string Expired_date,string Release_person ,string Units,string ReleaseUnits,string IS_Expired);
        int UpdVote(string Vote_ID,string Vote_Theme,string Vote_Pattern,string IS_Comments,string Vote_Way,string Expired_date,string Units);
        int InsertItem(string VID,string Vote_Item,int Vote_Amount);
        int UpdateItem(string VID,string Vote_Item);
        int UpdateVoteItem(string VID,string Vote_Item,string VoteItem);
        int InsertPeople(string Item_ID,string VID,string Vote_Name);
        DataSet SelectAllVote1(string strVID,string userId);
        /// <summary>
        /// SelectAllVote, SelectVoteOver and UpdateExpired take the current time from the caller
        /// rather than reading a clock.
        /// </summary>
        DataSet SelectAllVote(DateTime dateNow);
        DataSet SelectAllVote2(string strVID);
        DataSet SelectVoteSame(string Vote_Theme);
        SqlDataReader SelectVote(string Vote_ID);
        DataSet SelectVoteItem(string Vote_ID);
        DataSet SelectVotePattern(string Vote_ID);
        /// <summary>
        /// UpdateVote has two overloads: this (strSelect, Vote_ID) form and a six-string form that
        /// also takes theme, item, pattern, comment flag and expiry.
        /// </summary>
        int UpdateVote(string strSelect,string Vote_ID);
        DataSet CheckVote(string Vote_ID,int User_ID);
        int InsertCheck(string Vote_ID,int User_ID,string Vote_Name);
        SqlDataReader SelectResult(string Vote_ID);
        int UpdateVote(string Vote_ID,string Vote_Theme,string Vote_Item,string Vote_Pattern,string IS_Comments,string Expired_date);
        int DeleteVote(string Vote_ID);
        int DeleteTopic(string Vote_ID);
        int InsertReplay(string Vote_ID,string NickName,string Content,DateTime InDate);
        DataSet SelectReplay(string Vote_ID);
        DataSet SelectName(string Vote_ID);
        DataSet SelectVID();
        DataSet SelectNum(string Vote_ID);
        SqlDataReader VoteResult(string Vote_ID);
        DataSet SelectItemID(string strSelect,string Vote_ID);
        DataSet SelectItemPeople(string ItemID);
        DataSet SelectVoteOver(DateTime dateNow);
        int DeleteVoteItem(string VID,string Vote_Item);
        int DeleteCheck(string VID);
        int DeletePeople(string VID);
        string strVID(string userid);
        int UpdateExpired(DateTime dateNow);
    }
}
