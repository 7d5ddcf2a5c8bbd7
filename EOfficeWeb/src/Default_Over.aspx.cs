/*
 * Shows the results of the vote chosen by the Vote_ID request value, without a comment list or
 * comment form. Page_Load reads the vote's theme, comment flag, voting mode and participant total
 * into fields. GetResult then renders each item's count as an HTML row, with a bar scaled by
 * GetPercent against that total.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.Components;
using System.Data.SqlClient;
public partial class Vote_DefaultOver : BasePage
{
    Vote vb;
    decimal decNumAll;
    public string Vote_Theme, NumAll;
    string Vote_ID, NickName, IS_Comments;
    DateTime Indate;
    string Vote_Way;

    protected void Page_Load(object sender, EventArgs e)
    {

        vb = new Vote();
        Vote_ID = Request["Vote_ID"].ToString();
        SqlDataReader dr = vb.SelectResult(Vote_ID);
        // Only the first row is read, and the reader is closed before the count query runs.
        dr.Read();
        Vote_Theme = dr["Vote_Theme"].ToString();
        IS_Comments = dr["IS_Comments"].ToString();
        Vote_Way = dr["Vote_Way"].ToString();
        dr.Close();
        DataSet ds = vb.SelectVoteItem(Vote_ID);


        //------显示有多少人参加投票----
        DataSet ds3 = vb.SelectNum(Vote_ID);
        NumAll = ds3.Tables[0].Rows[0][0].ToString();
        decNumAll = Convert.ToDecimal(NumAll);

        NumAll_label.Text = decNumAll.ToString();
        GetPartUserMes();
        // RealName is filled by GetPartUserMes, so that call must come first.
        NickName = RealName;
    }
    public string GetResult()
    {
        string zz = "<table width=98% border=1 cellpadding=1 cellspacing=0 align=center >\n";
        SqlDataReader dr1 = vb.VoteResult(Vote_ID);
        while (dr1.Read())
        {
            // Item text is HTML-encoded before going into the markup string; the counts and ID are
            // inserted as read.
            string Vote_Item = HttpUtility.HtmlEncode(dr1["Vote_Item"].ToString());
            string Vote_Amount = dr1["Vote_Amount"].ToString();
            decimal decVote_Amount = Convert.ToDecimal(Vote_Amount);
            decimal result = GetPercent(decVote_Amount, decNumAll) * 100;
            string result1 = result.ToString();
            string ID = dr1["ID"].ToString();
            // Percentage text is truncated to five characters, not rounded: 2 votes of 3 gives
            // 66.666…, shown as 66.66 and also used as the bar width.
            if (result1.Length > 5)
            {
                result1 = result1.Substring(0, 5);
            }
            // A link to Vote_People.aspx with the item ID appears only for items that have votes
            // under the 记名投票 mode.
            if (decVote_Amount != 0)
            {
                if (Vote_Way == "记名投票")
                {
                    zz = zz + "<tr><td width=100 bgcolor=#e8f4ff>" + Vote_Item + "</td><td bgcolor=#e8f4ff><img src=Images/bar1.gif height=10 width=" + result1 + "%>" + result1 + "%</td><td width=50 bgcolor=#e8f4ff><a href='Vote_People.aspx?ItemID=" + ID + "'>" + decVote_Amount.ToString() + "票</a></td></tr>\n";
                }
                else
                {
                    zz = zz + "<tr><td width=100 bgcolor=#e8f4ff>" + Vote_Item + "</td><td bgcolor=#e8f4ff><img src=Images/bar1.gif height=10 width=" + result1 + "%>" + result1 + "%</td><td width=50 bgcolor=#e8f4ff>" + decVote_Amount.ToString() + "票</td></tr>\n";
                }
            }
            else
            {
                zz = zz + "<tr><td width=100 bgcolor=#e8f4ff>" + Vote_Item + "</td><td bgcolor=#e8f4ff><img src=Images/bar1.gif height=10 width=" + result1 + "%>" + result1 + "%</td><td width=50 bgcolor=#e8f4ff>" + decVote_Amount.ToString() + "票</td></tr>\n";
            }
        }
        dr1.Close();
        zz = zz + "</table>";
        return zz;
    }
    public decimal GetPercent(decimal decItem, decimal decNumAll)
    {
        // A zero total is replaced by 1 within this call so the division cannot fail; the
        // decNumAll field keeps 0.
        if (decNumAll == 0)
        {
            decNumAll++;
        }
        decimal result = decItem / decNumAll;
        return result;
    }
}
