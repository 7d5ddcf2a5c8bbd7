/*
 * Shows a vote's theme and items and records a user's ballot. Page_Load loads the vote's pattern,
 * theme and expiry flag on every request, and on first load binds the items to a radio list or a
 * check box list depending on the pattern. Button1_Click refuses expired votes and repeat voters;
 * otherwise it increases each chosen item's count, records the voter against each item, and
 * inserts a check record that Check_Vote later finds. Button2_Click sends the user to the result
 * page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Web;
using EOffice.EOfficeBLL;

public partial class Vote_Vote : BasePage
{
    public string strContent;
    public string Vote_ID = null;
    Vote vb;
    public int userid;
    public string Vote_Name;
    public string IS_Expired;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Vote_ID must be present in the request; it keys every data call on this page.
        Vote_ID = Request["Vote_ID"].ToString();
        vb = new Vote();
        DataSet ds = vb.SelectVotePattern(Vote_ID);
        DataSet dss = vb.SelectVoteItem(Vote_ID);
        // Only the first row of VoteTable is read, so the vote must exist.
        string Vote_Pattern = ds.Tables["VoteTable"].Rows[0]["Vote_Pattern"].ToString();
        Theme_lb.Text = ds.Tables["VoteTable"].Rows[0]["Vote_Theme"].ToString().Trim();
        // Read on every request, because Button1_Click relies on this flag during the postback.
        IS_Expired = ds.Tables["VoteTable"].Rows[0]["IS_Expired"].ToString().Trim();
        if (!Page.IsPostBack)
        {

                // Any pattern other than the single-choice value falls through to the multi-select
                // check box list.
                if (Vote_Pattern == "单选模式")
                {
                    RadioButtonList1.DataSource = dss.Tables[0];
                    RadioButtonList1.DataTextField = "Vote_Item";
                    RadioButtonList1.DataBind();
                    RadioButtonList1.DataValueField = "ID";
                }
                else
                {
                    CheckBoxList1.DataSource = dss.Tables[0];
                    CheckBoxList1.DataTextField = "Vote_Item";
                    CheckBoxList1.DataBind();
                    CheckBoxList1.DataValueField = "ID";
                }
            
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // "是" marks the vote as expired, and the handler stops before anything is written.
        if (IS_Expired == "是")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('此主题投票已经过期！')" + "</script>");
            return;
        }
        GetPartUserMes();

        userid = UserID;
        Vote_Name = RealName;

        // The radio list is tested first, and the check box list is consulted only when no radio
        // item is selected.
        if (RadioButtonList1.SelectedIndex != -1)
        {
            // A positive count means a check record already exists for this user and vote.
            int n = vb.Check_Vote(Vote_ID, userid);
            if (n > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('该主题您已经投过票！')" + "</script>");
            }
            else
            {
                string ItemName = RadioButtonList1.SelectedValue.ToString();
                // The && stops InsertCheck from running when UpdateVote reports no rows.
                if (vb.UpdateVote(ItemName, Vote_ID) > 0 && vb.InsertCheck(Vote_ID, userid, Vote_Name) > 0)
                {
                    // Looks up the ID of the chosen item by its value so that the voter can be
                    // recorded against it.
                    DataSet ds = vb.SelectItemID(ItemName, Vote_ID);
                    string strid = ds.Tables[0].Rows[0]["ID"].ToString();
                    if (vb.InsertPeople(strid, Vote_ID, Vote_Name) > 0)
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('投票成功！')" + "</script>");
                    }
                    else
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('投票失败！')" + "</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('投票失败！')" + "</script>");
                }
            }

        }

        else if (CheckBoxList1.SelectedIndex != -1)
        {
            int n = vb.Check_Vote(Vote_ID, userid);
            if (n > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('该主题您已经投过票！')" + "</script>");
            }
            else
            {
                // Each selected item gets its count increased and the voter recorded; e.g.
                // choosing two items makes two UpdateVote and two InsertPeople calls.
                foreach (ListItem item in CheckBoxList1.Items)
                {
                    if (item.Selected)
                    {
                        string itemname = item.Value.ToString();
                        DataSet dss = vb.SelectItemID(itemname, Vote_ID);
                        string str = dss.Tables[0].Rows[0]["ID"].ToString();
                        vb.UpdateVote(itemname, Vote_ID);
                        vb.InsertPeople(str, Vote_ID, Vote_Name);
                    }
                }
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('投票成功！')" + "</script>");
                // One check record covers the whole multi-select ballot, which blocks a second
                // vote through Check_Vote.
                vb.InsertCheck(Vote_ID, userid, Vote_Name);
            }
        }
        else
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>" + "alert('请您选择项后在提交！')" + "</script>");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Vote_ID is URL-encoded before it goes into the result page address.
        string voteIdParam = Server.UrlEncode(Request["Vote_ID"]);
        Response.Redirect("Result.aspx?Vote_ID=" + voteIdParam);
        Response.Write("<script language=javascript>window.open('Result.aspx?Vote_ID=" + HttpUtility.JavaScriptStringEncode(voteIdParam) + "','_blank','top='+(window.screen.height-400)/2+',left='+(window.screen.width-300)/2+',width=400,height=300,scrollbars=no')</script>");
    }
}
