/*
 * Shows the results of one vote, chosen by the Vote_ID request value, along with a paged list of
 * its comments and a form for adding a comment. Page_Load reads the vote's header row, the
 * participant total and the current user's name into fields. GetResult returns an HTML bar table
 * built from the per-item counts, using GetPercent against that total. dlDataBind binds the
 * comments at load, again at load completion, and after each successful insert. The comment
 * handlers rely on NickName and IS_Comments having been set by Page_Load first.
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
public partial class Vote_Default : BasePage
{
    Vote vb;
    /// <summary>
    /// Participant total from SelectNum, used as the divisor for every item's percentage.
    /// </summary>
    decimal decNumAll;
    public string Vote_Theme, NumAll;
    string Vote_ID, NickName, IS_Comments;
    DateTime Indate;
    string Vote_Way;
    protected void Page_Load(object sender, EventArgs e)
    {
        vb = new Vote();
        Vote_ID = Request["Vote_ID"].ToString();
        // Only the first row is read: the vote's theme, comment permission flag and voting mode.
        // The reader is closed before the next query.
        SqlDataReader dr = vb.SelectResult(Vote_ID);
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
        // RealName is filled by GetPartUserMes, so that call must come first; NickName is the
        // author name stored with each new comment.
        NickName = RealName;
        dlDataBind();
    }
    public string GetResult()
    {
        string zz = "<table width=98% border=1 cellpadding=1 cellspacing=0 align=center >\n";
        SqlDataReader dr1 = vb.VoteResult(Vote_ID);
        while (dr1.Read())
        {
            // Item text is HTML-encoded before it is concatenated into markup; the numeric fields
            // and ID are inserted as read.
            string Vote_Item = HttpUtility.HtmlEncode(dr1["Vote_Item"].ToString());
            string Vote_Amount = dr1["Vote_Amount"].ToString();
            decimal decVote_Amount = Convert.ToDecimal(Vote_Amount);
            // GetPercent returns a fraction, which is scaled here to a percentage: 1 vote of 3
            // gives 0.333… × 100 = 33.333….
            decimal result = GetPercent(decVote_Amount, decNumAll) * 100;
            string result1 = result.ToString();
            string ID = dr1["ID"].ToString();
            // Long decimal text is cut, not rounded, to five characters: 33.333… becomes 33.33,
            // and 37.500 (3 of 8) becomes 37.50. The same string sets the bar image's width as a
            // percent.
            if (result1.Length > 5)
            {
                result1 = result1.Substring(0, 5);
            }
            // Only items with at least one vote under the 记名投票 mode get a link to Vote_People.aspx
            // carrying the item ID. Zero-vote items and other modes show the count as plain text.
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
        // When nobody has voted, the divisor becomes 1, so an item count of 0 gives 0 instead of a
        // division by zero. Only the parameter changes; the decNumAll field keeps 0.
        if (decNumAll == 0)
        {
            decNumAll++;
        }
        decimal result = decItem / decNumAll;
        return result;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Sends the browser two entries back in its history once the page renders.
        ClientScript.RegisterStartupScript(this.GetType(), "back", "<script language=javascript>history.go(-2); </script>");
    }

    private void dlDataBind()
    {
        DataSet ds = vb.SelectReplay(Vote_ID);
        // With no comments, nothing is bound. Otherwise PageNavigation1 pages the set three at a
        // time, and GetPage supplies the current page to DataList1.
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
        }
        else
        {
            PageNavigation1.PageSize = 3;
            PageNavigation1.DataSource = ds;
            DataList1.DataSource = PageNavigation1.GetPage();
            DataList1.DataBind();
        }
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // LoadComplete runs after control event handlers, so binding again here reflects the
        // pager's state after any postback event.
        dlDataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // An empty box raises an alert and refocuses the textbox; this check is made on the
        // untrimmed text.
        if (txtContent.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请您输入相关评论后在提交！')</script>");
            txtContent.Focus();
        }
        else
        {
            // Comments are accepted only when the vote's IS_Comments flag, read in Page_Load,
            // equals 是.
            if (IS_Comments == "是")
            {
                // The trimmed text is HTML-encoded by StringTools.HtmlEnc before it is stored.
                string strContent = StringTools.HtmlEnc(txtContent.Text.Trim());
                Indate = DateTime.Now;
                // A positive return from InsertReplay counts as success: the list is rebound and
                // the box cleared. Otherwise a failure alert is shown.
                if (vb.InsertReplay(Vote_ID, NickName, strContent, Indate) > 0)
                {
                    dlDataBind();
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('评论提交成功！')</script>");
                    txtContent.Text = "";                
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('评论提交失败！')</script>");

                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('对不起，此投票主题暂不能评论')</script>");
            }
        }
    }
    /// <summary>
    /// Same flow as btnSubmit_Click, differing only in the alert wording.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        if (txtContent.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请您输入相关评论后在提交！')</script>");
            txtContent.Focus();
        }
        else
        {
            if (IS_Comments == "是")
            {


                string strContent = StringTools.HtmlEnc(txtContent.Text.Trim());
                Indate = DateTime.Now;
                if (vb.InsertReplay(Vote_ID, NickName, strContent, Indate) > 0)
                {
                    dlDataBind();
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('提交数据成功！')</script>");
                    txtContent.Text = "";
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('评论提交失败！')</script>");

                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('对不起，此投票主题不能评论')</script>");
            }
        }
    }
    protected void DataList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
