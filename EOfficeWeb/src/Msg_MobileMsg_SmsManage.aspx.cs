/*
 * Lists sent messages page by page, limited by the user's role. Super managers can choose among
 * all units and can search. Department managers see their own unit and can search, and other users
 * cannot search. Page_Load gives PageNavigation1 its rows, and any click handler runs after that
 * and can replace them. Page_LoadComplete then binds one page to GridView1, so the grid always
 * shows the latest source. Setting a flag in ViewState keeps search results in place across later
 * postbacks, such as page changes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.EOfficeBLL;
using EOffice.Web;


public partial class Msg_MobileMsg_SmsManage : BasePage
{
    EOffice.AccountsBLL.User u;
    EOffice.EOfficeBLL.Sms s;
    int userID;
    string units;
    protected void Page_Load(object sender, EventArgs e)
    {
        s = new Sms();
        u = new EOffice.AccountsBLL.User();
        GetPartUserMes();
        userID = this.UserID;
        units = this.Units;
        EOffice.AccountsBLL.Dept dp = new EOffice.AccountsBLL.Dept();
        if (!IsPostBack)
        {
            if (IsSuperManager())
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = dp.GetDistinctUnits();
                ddlUnits.DataBind();
                tabSearch.Visible = true;
            }
            else
            {
                // Users who are not super managers get only their own unit as the single choice.
                // Only department managers keep the search panel.
                if (IsDeptManager())
                {
                    tabSearch.Visible = true;
                }
                else
                {
                  
                    tabSearch.Visible = false;
                }
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue = units;
            }
        }
        // Every request gives the pager its rows: the search's once one was made, else the list.
        if (ViewState["Search"] != null)
            btnSearch_Click(sender, e);
        else if (IsSuperManager())
            this.PageNavigation1.DataSource = s.GetSendMes();
        else if (IsDeptManager())
            this.PageNavigation1.DataSource = s.GetSendMes(units);
        else
            this.PageNavigation1.DataSource = s.GetSendMes(userID);


    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }
    /// <summary>
    /// The grid supplies the ID as text, so it must parse as an integer or int.Parse throws.
    /// </summary>
    protected string ReturnRealName(string userID)
    {
        return u.GetRealNameByUserID (int.Parse(userID));
      
    }
    protected string ReturnAllRealName(string userIDs)
    {
        string[] userIDArr = System.Text.RegularExpressions.Regex.Split(userIDs, ",");
       System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        // The loop stops one short of the end, so the input must have a trailing comma. For
        // example, "3,7," splits into "3", "7" and "", and only 3 and 7 are looked up, giving
        // "name3,name7,".
        for (int i = 0; i < userIDArr.Length - 1; i++)
        {
            int userID = Convert.ToInt32(userIDArr[i]);
            strBuilder.Append (u.GetRealNameByUserID (userID)+",");
        }
        return strBuilder.ToString ();
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string unit = ddlUnits.Text;
        string realName = txtName.Text.Trim();
        // From now on, Page_Load calls this handler again on every postback, so later requests
        // keep the filtered rows.
        ViewState["Search"] = true;
        if (IsSuperManager())
        {
            this.PageNavigation1.DataSource = s.GetSmsSendSearch(unit, realName);
        }
        else
        {
            this.PageNavigation1.DataSource = s.GetSmsSendSearch(unit,realName);
        }
        
    }
}
