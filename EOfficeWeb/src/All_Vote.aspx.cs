/*
 * Lists votes in two paged grids and lets the user open a vote for editing, delete it, manage its
 * option list or jump to its results. Each request creates the Vote object and binds both grids in
 * Page_Load, then binds them again in Page_LoadComplete, so changes made by click handlers, which
 * run between those two events, show up in the same response. Opening a vote stores its ID in
 * Session["Vote_ID"] and fills the edit form; the update handler and the add, change and delete
 * option handlers all read that ID back. Option editing also shares Session["Item"], TextBox1 and
 * Button1.Text, which Index_Changed sets when an option is selected.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Resources;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EOffice.EOfficeBLL;
using EOffice.Web;


public partial class Management_All_Vote : BasePage
{
    /// <summary>
    /// Created afresh in every Page_Load; every handler below uses it, which relies on Page_Load
    /// running before control events.
    /// </summary>
    private  Vote vb;
    private string date;
    /// <summary>
    /// Shared by databind and databind2 as the date passed to their queries.
    /// </summary>
    private DateTime dateNow;
    /// <summary>
    /// Receiver names and user IDs, first taken from the posted txtUserName and txtUserID fields,
    /// then replaced with the stored Units when a vote is opened, and reset to empty by the cancel
    /// handler.
    /// </summary>
    public string receiverRealNames = "";
    public string receiverUserIDs = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        vb = new Vote();
        date = DateTime.Now.ToShortDateString(); //得到当前时间
        // Parsing the short date string back drops the time part, e.g. a request at 15:40 yields
        // midnight of the same day.
        dateNow = DateTime.Parse(date);
        receiverUserIDs = Request.Form["txtUserID"];
        receiverRealNames = Request.Form["txtUserName"];
        databind();
        databind2();
    }
    /// <summary>
    /// Binds the first grid from SelectAllVote, four rows per page via PageNavigation1. When the
    /// query returns no rows, a blank row is added so the GridView renders one row, whose cells are
    /// then replaced by a single cell spanning every column with the no-votes message; in that case
    /// the grid is bound to the whole table rather than to a page.
    /// </summary>
    public void databind()
    {
        DataSet ds = vb.SelectAllVote(dateNow);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            // The blank row is needed because a GridView bound to an empty table has no Rows[0] to
            // rewrite.
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cellcount = ds.Tables[0].Columns.Count;
            GridView1.DataSource = ds.Tables["mytable"];
            GridView1.DataBind();
            GridView1.Rows[0].Cells.Clear();    // 清除默认生成的单元格
            GridView1.Rows[0].Cells.Add(new TableCell());   // 添加新的单元格
            GridView1.Rows[0].Cells[0].ColumnSpan = cellcount;  // 设置该单元格横跨的列数
            GridView1.Rows[0].Cells[0].Text = "当前没有任何投票";   // 设置该单元格的Text属性
            GridView1.Rows[0].Cells[0].Style.Add("text-align", "center");    // 居中显示
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;
        }
        else
        {
            PageNavigation1.PageSize = 4;
            PageNavigation1.DataSource = ds;

            GridView1.DataSource = PageNavigation1.GetPage();
            GridView1.DataBind();
        }
    }
    /// <summary>
    /// Same pattern as databind, for GridView2 and PageNavigation2, fed by SelectVoteOver with the
    /// same date.
    /// </summary>
    public void databind2()
    {
        DataSet ds = vb.SelectVoteOver(dateNow);
        if (ds.Tables["mytable"].Rows.Count == 0)
        {
            ds.Tables["mytable"].Rows.Add(ds.Tables[0].NewRow());
            int cellcount = ds.Tables[0].Columns.Count;
            GridView2.DataSource = ds.Tables["mytable"];
            GridView2.DataBind();
            GridView2.Rows[0].Cells.Clear();    // 清除默认生成的单元格
            GridView2.Rows[0].Cells.Add(new TableCell());   // 添加新的单元格
            GridView2.Rows[0].Cells[0].ColumnSpan = cellcount;  // 设置该单元格横跨的列数
            GridView2.Rows[0].Cells[0].Text = "当前没有任何投票";   // 设置该单元格的Text属性
            GridView2.Rows[0].Cells[0].Style.Add("text-align", "center");    // 居中显示
            PageNavigation2.PageSize = 4;
            PageNavigation2.DataSource = ds;

        }
        else
        {
            PageNavigation2.PageSize = 4;
            PageNavigation2.DataSource = ds;

            GridView2.DataSource = PageNavigation2.GetPage();
            GridView2.DataBind();
        }
    }

    /// <summary>
    /// Control event handlers run after Page_Load and before this event, so binding again here
    /// makes the grids reflect any update or delete they did; it also covers the delete handlers,
    /// which rebind only the first grid.
    /// </summary>
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        databind();
        databind2();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Opens the results page for the vote whose ID the clicked link carries in
        // CommandArgument.
        Response.Redirect("Result.aspx?Vote_ID=" + ((LinkButton)sender).CommandArgument.ToString());
    }

    /// <summary>
    /// Loads the clicked vote into the edit form: the ID goes to Session for later handlers, the
    /// options fill ListBox1, and the vote's stored fields set the theme, dropdowns, radio buttons,
    /// date box and receivers.
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        receiverUserIDs = Request.Form["txtUserID"];
        receiverRealNames = Request.Form["txtUserName"];

        Button2.Visible = true;
        Button1.Visible = true;
        string voteID = ((LinkButton)sender).CommandArgument.ToString();
        Session["Vote_ID"] = voteID;

        //取出vote表对应的投票对象
        SqlDataReader dr = vb.SelectVote(voteID);
        // Only the first row is read; the reader stays open while the option list is loaded and is
        // closed once every field has been copied out.
        dr.Read();

        //取出voteitem表中对应的内容
        DataSet ds = vb.SelectVoteItem(voteID);
        ListBox1.DataSource = ds;
        Button1.Visible = true;
        Button2.Visible = true;
        ListBox1.DataTextField = "Vote_Item";
        ListBox1.DataBind();
        Theme_text.Text = dr["Vote_Theme"].ToString();
        string Vote_Pattern = dr["Vote_Pattern"].ToString();
        string IS_Comments = dr["IS_Comments"].ToString();
        string Expired_date = dr["Expired_date"].ToString();
        receiverUserIDs = dr["Units"].ToString();
        receiverRealNames= GetRealNamesByUserIDs(dr["Units"].ToString());
        string Vote_Way = dr["Vote_Way"].ToString();
        dr.Close();

        // Any stored pattern other than the multi-choice value shows as single choice; likewise
        // any way other than the named value shows as anonymous, and any comments flag other than
        // yes turns comments off.
        if (Vote_Pattern == "多选模式")
        {
            DropDownList1.SelectedValue = "多选模式";
        }
        else
        {
            DropDownList1.SelectedValue = "单选模式";
        }
        if (Vote_Way == "记名投票")
        {
            DropDownList2.SelectedValue = "记名投票";
        }
        else
        {
            DropDownList2.SelectedValue = "不记名投票";
        }


        if (IS_Comments == "是")
        {
            YesRadioButton.Checked = true;

            NoRadiobutton.Checked = false;
        }
        else
        {
            NoRadiobutton.Checked = true;
            YesRadioButton.Checked = false;
        }
        // This placeholder date string marks a vote with no deadline, shown by ticking CheckBox1
        // and clearing the date box; Button1_Click writes the same string back.
        if (Expired_date == "0000-00-00")
        {
            CheckBox1.Checked = true;

            date_txt.Text = "";
        }
        else
        {
            date_txt.Text = Expired_date;
            CheckBox1.Checked = false;

        }
        
    }
    /// <summary>
    /// Turns a comma-separated ID list into a comma-separated name list, one lookup per ID. Leading
    /// commas are trimmed and the last piece after splitting is skipped, so the list is expected to
    /// end with a comma: ',3,7,' becomes '3,7,', splits into '3', '7' and '', and yields the names
    /// for 3 and 7, each followed by a comma. A value with no comma, such as 'all', splits into one
    /// piece and returns an empty string.
    /// </summary>
    public static string GetRealNamesByUserIDs(string userIDs)
    {
        EOffice.AccountsBLL.User user = new EOffice.AccountsBLL.User();
        string userRealNames = "";
        string[] userIDArray;
        userIDs = userIDs.TrimStart(',');
        userIDArray = System.Text.RegularExpressions.Regex.Split(userIDs, ",");
        for (int i = 0; i < userIDArray.Length - 1; i++)
        {
            // Each piece before the last must be an integer string; Convert.ToInt32 throws on
            // anything else.
            int userID = Convert.ToInt32(userIDArray[i]);
            userRealNames += user.GetRealNameByUserID(userID) + ",";
        }
        return userRealNames;
    }

    /// <summary>
    /// Saves the edit form to the vote held in Session. Checks run in order: a theme and an opened
    /// vote are required, then exactly one of the no-limit box and a typed date must be given; only
    /// then are the values mapped and passed to UpdVote.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        receiverUserIDs = Request.Form["txtUserID"];
        receiverRealNames = Request.Form["txtUserName"];

        if (Theme_text.Text == "" || Session["Vote_ID"] == null)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择内容后在更新')</script>");
            Theme_text.Focus();
        }
        else if (CheckBox1.Checked == true && (date_txt.Text != ""))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('日期限制只能不限制必须选择一个！')</script>");
        }
        else if (CheckBox1.Checked == false && date_txt.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('日期限制和不限制必须选择一个！')</script>");
        }
        else
        {
            string Vote_ID = Session["Vote_ID"].ToString();
            string Vote_Theme = Theme_text.Text.Trim();

            // Receivers come from the posted form field; ticking cbAll replaces them with all.
            string units = receiverUserIDs; 
            if (cbAll.Checked == true)
            {
                 units = "all";
            }
            string Expired_date;
            if (CheckBox1.Checked)
            {
                // Same placeholder that LinkButton2_Click and LinkButton1_Click1 read as no
                // deadline.
                Expired_date = "0000-00-00";
            }
            else
            {
                DateTime nowtime = new DateTime();
                nowtime = System.DateTime.Now;
                Expired_date = date_txt.Text.ToString();
                DateTime endtime = DateTime.Parse(Expired_date);
                // The end date must be strictly later than this moment; a date typed as today
                // parses to midnight, which has already passed, so it is rejected.
                if (!(DateTime.Compare(nowtime, endtime) < 0))
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('结束日期必须晚于当前日期！')</script>");
                    return;
                }
            }

            string Vote_Pattern;
            // Dropdown and radio values are mapped to the two pattern strings, the two way strings
            // and the yes/no comments flag that the loaders compare against.
            if (DropDownList1.SelectedItem.Value == "单选模式")
            {
                Vote_Pattern = "单选模式";
            }
            else
            {
                Vote_Pattern = "多选模式";
            }
            string Vote_Way;
            if (DropDownList2.SelectedItem.Value == "记名投票")
            {
                Vote_Way = "记名投票";
            }
            else
            {
                Vote_Way = "不记名投票";
            }
            string IS_Comments;
            if (YesRadioButton.Checked == true)
            {
                IS_Comments = "是";
            }
            else
            {
                IS_Comments = "否";
            }

                // A positive count from UpdVote counts as success; the form is then cleared and
                // both grids rebound.
                if (vb.UpdVote(Vote_ID, Vote_Theme, Vote_Pattern, IS_Comments, Vote_Way,Expired_date,units) > 0)
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新成功！')</script>");
                    Theme_text.Text = "";
                    Item_text.Text = "";
                    date_txt.Text = "";
                    databind();
                    databind2();
                    Button1.Visible = true;
                    Button2.Visible = true;
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新失败！')</script>");
                }
        }
    }

    /// <summary>
    /// Returns the form to its defaults and hides Button1 and Button2 until another vote is opened
    /// through LinkButton2_Click, which shows them again.
    /// </summary>
    protected void Canel_bt_Click(object sender, EventArgs e)
    {
        Theme_text.Text = "";
        Item_text.Text = "";
        YesRadioButton.Checked = true;
        DropDownList1.SelectedValue = "单选模式";
        DropDownList2.SelectedValue = "记名投票";
        ListBox1.Items.Clear();

        receiverUserIDs = "";
        receiverRealNames = "";
        Button2.Visible = false;
        Button1.Visible = false;
    }


    /// <summary>
    /// Deletes the clicked vote. The &amp;&amp; short-circuits, so DelectTopic runs only when
    /// DeleteVote reports rows; DeleteCheck and DeletePeople run only when both report rows, and
    /// their results do not affect the message.
    /// </summary>
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        string Vote_ID = ((LinkButton)sender).CommandArgument.ToString();

        if (vb.DeleteVote(Vote_ID) > 0 && vb.DelectTopic(Vote_ID) > 0)
        {
            vb.DeleteCheck(Vote_ID);
            vb.DeletePeople(Vote_ID);
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功！')</script>");
            databind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除失败！')</script>");
        }

    }

        //增加投票选项
    protected void Button1_Click1(object sender, EventArgs e)
    {
        // Button1.Text picks the mode: Index_Changed switches it to the change text when an option
        // is selected, and changing or deleting an option resets it to the add text.
        if (Button1.Text == "增加选项")// 判断button的值
        {
            if (Item_text.Text == "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请输入内容后在提交！')</script>");
                Item_text.Focus();
            }
            else
            {
                string selecttext = Item_text.Text.ToString();
                // Duplicate check against the current list text, done before anything is added or
                // stored.
                for (int i = 0; i < ListBox1.Items.Count; i++)
                {
                    if (selecttext == ListBox1.Items[i].ToString())
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('投票选项不能有重复！')</script>");
                        Item_text.Focus();
                        return;
                    }
                }

                //向listbox里增加内容
                ListBox1.Items.Add(Item_text.Text);

                string Vote_Item = Item_text.Text.Trim();
                // Requires that a vote was opened earlier in this session, since the ID is read
                // from Session here.
                string Vote_ID = Session["Vote_ID"].ToString();

                //向选项表插入，要先搞清投票主题，取得其id再插入
                vb.InsertItem(Vote_ID, Vote_Item, 0);
                Item_text.Text = "";
                TextBox1.Text = "";
            }

        }
        else   //更改选项
        {
            if (Item_text.Text == "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('选项不能为空！')</script>");
                Item_text.Focus();
            }
            else
            {

                // Finds the list entry equal to the option saved in TextBox1 when it was selected;
                // it is removed and the new text appended, so the edited option moves to the end
                // of the list.
                for (int i = 0; i < ListBox1.Items.Count; i++)
                {
                    string str = ListBox1.Items[i].ToString().Trim();

                    if (TextBox1.Text.Trim() == ListBox1.Items[i].ToString().Trim())
                    {
                        ListBox1.Items.Remove(ListBox1.Items[i].Value);
                        ListBox1.Items.Add(Item_text.Text);
                        Button1.Text = "增加选项";

                        // The old option text saved by Index_Changed identifies the stored row for
                        // UpdateVoteItem; break stops after the first match.
                        string f = Session["Item"].ToString();
                        string Vote_Item = Item_text.Text.Trim();
                        string Vote_ID = Session["Vote_ID"].ToString();
                        vb.UpdateVoteItem(Vote_ID, Vote_Item, f);
                        Item_text.Text = "";
                        TextBox1.Text = "";
                        break;
                    }
                }

            }
        }
    }
    //删除选项
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Removes the selected entry from the list and deletes the stored option named by
        // TextBox1, which Index_Changed filled from the same selection.
        ListBox1.Items.Remove(ListBox1.SelectedItem);
        string Vote_Item = TextBox1.Text.Trim();
        string Vote_ID = Session["Vote_ID"].ToString();
        vb.DeleteVoteItem(Vote_ID, Vote_Item);
        Item_text.Text = "";
        TextBox1.Text = "";
        Button1.Text = "增加选项";
    }

    //搜索投票
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        // Loads a vote chosen from the search results into the edit form the same way as
        // LinkButton2_Click, except that Button1 and Button2 visibility and the posted receiver
        // fields are left as they are.
        string voteID = ((LinkButton)sender).CommandArgument.ToString();
        Session["Vote_ID"] = voteID;

        //取出vote表对应的投票对象
        SqlDataReader dr = vb.SelectVote(voteID);
        dr.Read();

        //取出voteitem表中对应的内容
        DataSet ds = vb.SelectVoteItem(voteID);
        ListBox1.DataSource = ds;

        ListBox1.DataTextField = "Vote_Item";
        ListBox1.DataBind();
        Theme_text.Text = dr["Vote_Theme"].ToString();
        string Vote_Pattern = dr["Vote_Pattern"].ToString();
        string IS_Comments = dr["IS_Comments"].ToString();
        string Expired_date = dr["Expired_date"].ToString();
        receiverUserIDs = dr["Units"].ToString();
        receiverRealNames = GetRealNamesByUserIDs(dr["Units"].ToString());
        string Vote_Way = dr["Vote_Way"].ToString();
        dr.Close();
        

        if (Vote_Pattern == "多选模式")
        {
            DropDownList1.SelectedValue = "多选模式";
        }
        else
        {
            DropDownList1.SelectedValue = "单选模式";
        }
        if (Vote_Way == "记名投票")
        {
            DropDownList2.SelectedValue = "记名投票";
        }
        else
        {
            DropDownList2.SelectedValue = "不记名投票";
        }


        if (IS_Comments == "是")
        {
            YesRadioButton.Checked = true;

            NoRadiobutton.Checked = false;
        }
        else
        {
            NoRadiobutton.Checked = true;
            YesRadioButton.Checked = false;
        }
        if (Expired_date == "0000-00-00")
        {
            CheckBox1.Checked = true;

            date_txt.Text = "";
        }
        else
        {
            date_txt.Text = Expired_date;
            CheckBox1.Checked = false;
           
        }
    }
    //删除查询的投票
    protected void LinkButton3_Click1(object sender, EventArgs e)
    {
        // Same delete sequence as LinkButton3_Click, for a vote in the search results.
        string Vote_ID = ((LinkButton)sender).CommandArgument.ToString();

        if (vb.DeleteVote(Vote_ID) > 0 && vb.DelectTopic(Vote_ID)>0)
        {
            vb.DeleteCheck(Vote_ID);
            vb.DeletePeople(Vote_ID);
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除成功！')</script>");
            databind();
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('删除失败！')</script>");
        }
    }
   //当改变listbox的内容时，触发事件
    public void Index_Changed(object sender, EventArgs e) // Occurs when the user selects an item in the list.
    {
        // Only the first selected item is used; its value goes to Item_text for editing, to
        // TextBox1 and Session["Item"] as the old text that the change and delete handlers look
        // up, and Button1 switches to change mode.
        foreach (ListItem li in ListBox1.Items)
        {
            if (li.Selected)
            {
                Item_text.Text = li.Value;
                TextBox1.Text = li.Value;
                Session["Item"] = li.Value;
                Button1.Text = "更改选项";
                break;
            }
        }
    }
}
