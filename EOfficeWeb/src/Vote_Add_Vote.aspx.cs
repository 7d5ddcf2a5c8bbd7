/*
 * Code-behind for the form that creates a vote: the user builds a list of options in ListBox1,
 * then picks single or multiple choice, named or anonymous voting, whether comments are allowed,
 * an end date or no limit, and who may vote, and then submits. Button1_Click checks the input and
 * rejects a theme that SelectVoteSame reports as already used. It then saves the vote through
 * InsertVote, reads an ID back with SelectVID and inserts each option under it with a zero count.
 * Button1_Click1, Index_Changed and Button2_Click edit the option list, with Button1's caption
 * switching between add and change mode and TextBox1 holding the original text of the option being
 * changed. Every handler except Canel_bt_Click first copies the posted txtUserName and txtUserID
 * values into receiverRealNames and receiverUserIDs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebControlLibrary;
using EOffice.EOfficeBLL;
using EOffice.Web;
/// <summary>
/// 投票页面的后台文件
/// </summary>
public partial class Vote_Add_Vote : BasePage
{
    /// <summary>
    /// Business-layer vote object, recreated in Page_Load on every request and used by
    /// Button1_Click for the duplicate check and the inserts.
    /// </summary>
    private Vote vb;
    private string Release_person;//发布人
    private string userIDs;
    protected string isVisible;//权限用的。
    private string ReleaseUnits;
    private News n;
    private int articleID;
    private string Expired_date;   //截止日期
    private string Vote_Pattern;   //投票类型
    private string IS_Comments;    //是否允许评论
    private string Vote_Way;       //投票方式
    private string date;
    private DateTime dateNow;
    /// <summary>
    /// Posted values of the txtUserName and txtUserID fields, refilled at the start of the
    /// handlers; both stay empty on a request that runs none of those handlers.
    /// </summary>
    public string receiverRealNames = "";
    public string receiverUserIDs = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        vb = new Vote();
        date = DateTime.Now.ToShortDateString(); //得到当前时间  
        
        // Round-tripping through the short date string drops the time of day, so dateNow is
        // midnight of today.
        dateNow =DateTime.Parse(date);
        GetPartUserMes();//接收用户名等信息
        Release_person = RealName;
        GetPartUserMes();
        ReleaseUnits = Units; //投票发布人所在的部门
        n = new News();
        // Convert.ToInt32 turns a missing ArticleID into 0, while a non-numeric value throws.
        articleID = Convert.ToInt32(Request.QueryString["ArticleID"]);

        //判断是否加载
        if (!IsPostBack)
        {
            n.GetNewsDetails(articleID);
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        receiverRealNames = Request.Form["txtUserName"];
        receiverUserIDs = Request.Form["txtUserID"];

        // Checks run in a fixed order and only the first failing one shows an alert: empty theme,
        // then the date choice, then an empty option list.
        if (Theme_text.Text == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('投票主题不能为空！')</script>");
            Theme_text.Focus();
        }
       
       
        else if ((CheckBox1.Checked == false )&& (date_txt.Text == ""))
        {
            // CheckBox1 means no end date, so exactly one of it and date_txt must be set; both
            // empty here, or both filled in the next branch, is rejected.
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('日期限制和不限制必须选择一个！')</script>");
        }
        else if ((CheckBox1.Checked == true) && (date_txt.Text !=""))
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('日期限制只能不限制必须选择一个！')</script>");
        }
        else if (ListBox1.Items.Count ==0)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('投票选择项不能为空！')</script>");
            Item_text.Focus();
        }
       
        else
        {
            // The trimmed theme is used both for the duplicate lookup and for the insert, and any
            // nonzero result from SelectVoteSame blocks the insert.
            string Vote_Theme = Theme_text.Text.Trim();//投票主题
            //加入投票时判断是否已经有此项投票
            if (vb.SelectVoteSame(Vote_Theme)!=0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('此主题投票已经有人发布了！')</script>");
            }
           else
            {
                if (CheckBox1.Checked)
                {
                    // With no limit, this fixed string is passed to InsertVote as the expiry text
                    // instead of a parsed date.
                    Expired_date = "0000-00-00";
                }
                else
                {
                    DateTime nowtime = new DateTime();
                    nowtime = System.DateTime.Now;
                    Expired_date = date_txt.Text.ToString();
                    DateTime endtime;
                    // Parsing follows the server's culture; text it cannot parse stops the submit
                    // before anything is saved.
                    if (!DateTime.TryParse(Expired_date, out endtime))
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('结束日期格式不正确！')</script>");
                        return;
                    }
                    // nowtime keeps the time of day while a date typed without a time parses to
                    // midnight, so today is always rejected: at 14:00 an end of today means 00:00,
                    // which is earlier than now, and the earliest accepted end is tomorrow.
                    if (!(DateTime.Compare(nowtime, endtime) < 0))
                    {
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('结束日期必须晚于当前日期！')</script>");
                        return;
                    }
                }
             
                // Only the exact list values 单选模式 and 记名投票 select single choice and named voting;
                // any other value falls to the other option.
                if (DropDownList1.SelectedItem.Value == "单选模式")
                {
                    Vote_Pattern = "单选模式";
                }
                else
                {
                    Vote_Pattern = "多选模式";
                }
                if (DropDownList2.SelectedItem.Value == "记名投票")
                { 
                    Vote_Way = "记名投票";
                }
                else
                {
                    Vote_Way = "不记名投票";
                }
                if (YesRadioButton.Checked == true)
                {
                    IS_Comments = "是";
                }
                else
                {
                    IS_Comments = "否";
                }
                string units;
                // Audience string: "all" when cbAll is checked, otherwise the posted user IDs with
                // a leading comma, or, if none were picked, the publisher's unit wrapped in
                // commas, so a unit A gives ",A,".
                if (cbAll.Checked == true)
                {
                    units = "all";
                }
                else
                {
                    userIDs = Request.Form["txtUserID"].ToString();
                    if (userIDs != "")
                    {
                        units = "," + userIDs;
                    }
                    else
                    {
                        userIDs = Units;
                        units = "," + userIDs + ",";
                    }
                }
                //取得当前日期作为创建时间
                DateTime Create_time = System.DateTime.Now;
                // Same date-only round trip as in Page_Load, so the creation time is stored as
                // midnight of today.
                string date = Create_time.ToShortDateString();
                DateTime date1 = DateTime.Parse(date);   //得到当前时间  
                //讲信息插入数据库
                if (vb.InsertVote(Vote_Theme, Vote_Pattern, IS_Comments, Vote_Way, date1,Expired_date, Release_person,units,ReleaseUnits,"否") > 0)
                {
                    // The first cell of the first row returned by SelectVID is taken as the ID
                    // under which the options are stored.
                    DataSet ds = vb.SelectVID();
                    string vid = ds.Tables[0].Rows[0][0].ToString();
                    int IName = 0;
                    IName = ListBox1.Items.Count;
                    // Options are inserted in list order, each starting with a count of 0.
                    for (int i = 0; i < IName; i++)
                    {
                        string Vote_Item = ListBox1.Items[i].ToString();
                        vb.InsertItem(vid, Vote_Item, 0);
                    }
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('添加成功！')</script>");

                    // After a successful save the form is cleared for another vote; DropDownList2,
                    // CheckBox1 and cbAll keep their current values.
                    Theme_text.Text = "";
                    Item_text.Text = "";
                    YesRadioButton.Checked = true;
                    DropDownList1.SelectedValue = "单选模式";
                    date_txt.Text = "";
                    ListBox1.Items.Clear();
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(),"msg", "<script>alert('添加失败！')</script>");
                }
            }
        }
    }
    /// <summary>
    /// Clears the form without saving anything; date_txt and CheckBox1 keep their values.
    /// </summary>
    protected void Canel_bt_Click(object sender, EventArgs e)
    {
        Theme_text.Text = "";
        Item_text.Text = "";
        YesRadioButton.Checked = true;
        DropDownList1.SelectedValue = "单选模式";
        ListBox1.Items.Clear();
    }
    //增加投票选项
    protected void Button1_Click1(object sender, EventArgs e)
    {
        receiverRealNames = Request.Form["txtUserName"];
        receiverUserIDs = Request.Form["txtUserID"];

        // The caption is the mode flag: with 增加选项 the text is added as a new option, and with any
        // other caption, which Index_Changed sets, the option whose text TextBox1 holds is
        // replaced.
        if (Button1.Text == "增加选项")// 判断button的值
        {
            string selecttext = Item_text.Text.ToString();
            // Options are compared by exact text, so "A" and "A " count as different options.
            for (int i = 0; i < ListBox1.Items.Count; i++)
            {
                if (selecttext == ListBox1.Items[i].ToString())
                {
                    ClientScript.RegisterStartupScript(this.GetType(),"msg", "<script>alert('投票选项不能有重复！')</script>");
                    Item_text.Focus();
                    return;
                }
            }

            //向listbox里增加内容
            ListBox1.Items.Add(Item_text.Text);
            Item_text.Text = "";
        }
        else   //更改选项
        {
            // The edited text is appended at the end, so a changed option moves to the bottom of
            // the list; if no item matches TextBox1, nothing changes and the button stays in
            // change mode.
            for (int i = 0; i < ListBox1.Items.Count; i++)
            {
                if (TextBox1.Text.Trim() == ListBox1.Items[i].ToString())
                {
                    ListBox1.Items.Remove(ListBox1.Items[i].Value);
                    ListBox1.Items.Add(Item_text.Text);
                    Button1.Text = "增加选项";
                    Item_text.Text = "";
                    break;
                }
            }
        }
    }
    //当改变listbox的内容时，触发事件
    public void Index_Changed(object sender, EventArgs e) // Occurs when the user selects an item in the list.
    {
        receiverRealNames = Request.Form["txtUserName"];
        receiverUserIDs = Request.Form["txtUserID"];
       // Only the first selected item is used: its value goes into the edit box and into TextBox1,
       // which keeps the original text for Button1_Click1 to find.
       foreach( ListItem li in ListBox1.Items)
        {
            if (li.Selected)
            {
                Item_text.Text = li.Value;
                TextBox1.Text = li.Value;
                Button1.Text = "更改选项";
                break;
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        receiverRealNames = Request.Form["txtUserName"];
        receiverUserIDs = Request.Form["txtUserID"];

        // Removes the selected option and puts the add/change button back into add mode.
        ListBox1.Items.Remove(ListBox1.SelectedItem);
        Item_text.Text = "";
        Button1.Text = "增加选项";
    }
    protected void date_txt_TextChanged(object sender, EventArgs e)
    {

    }
}
