/*
 * Lets a user pick recipients for a document and send it to them. On the first request the unit
 * drop-down holds either every unit or only the user's own, depending on one permission, and the
 * department and person lists are bound from it. Changing a unit or department rebinds the lists
 * below it. Four buttons move people between the available list and the send-to list. Send posts
 * the record once per chosen person with the request's send type, empties the list and reports
 * success, and the back button redirects by that same send type.
 */
using System;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using EOffice.Common;

public class DocumentFlow_DocumentFlowSend:EOffice.Web.BasePage
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.DropDownList ddlUnits;
    protected System.Web.UI.WebControls.DropDownList ddlDept;
    protected System.Web.UI.WebControls.ListBox listAccount;
    protected System.Web.UI.WebControls.Button btnAllToR;
    protected System.Web.UI.WebControls.Button btnToR;
    protected System.Web.UI.WebControls.Button btnToL;
    protected System.Web.UI.WebControls.Button btnAllToL;
    protected System.Web.UI.WebControls.ListBox listSendTo;
    protected System.Web.UI.WebControls.Button btnSend;
    /// <summary>
    /// These fields are filled in Page_Load on every request, before any click handler runs, so the
    /// handlers can rely on recordID, sendType and the three business objects.
    /// </summary>
    private string recordID;
    private int userID;
    /// <summary>
    /// Comes from the sendType query value. It decides whether sending also changes the box state
    /// and where the back button goes.
    /// </summary>
    private char sendType;
    private string units;
    private User u;
    private Dept d;
    private DocumentFlow df;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    #region 页面加载时提取
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, System.EventArgs e)
    {
         base.GetPartUserMes();
         userID=UserID;
         units=this.Units;
         u=new User();
         d=new Dept();
         df=new DocumentFlow();
         if(Request.QueryString["recordID"]!=null)
         {
             recordID=Request.QueryString["recordID"].ToString();
         }
         else
         {
             recordID="";
         }
         if(Request.QueryString["subject"]!=null)
         {
             // The subject is HTML-encoded before it becomes label text.
             Label1.Text=Server.HtmlEncode(Request.QueryString["subject"].ToString());
         }
         else
         {
             Label1.Text="";
         }
         if(Request.QueryString["sendType"]!=null)
         {
             // Convert.ToChar needs a string of exactly one character, so a value such as "12" or
             // an empty string throws here; a missing value defaults to '0'.
             sendType=Convert.ToChar(Request.QueryString["sendType"]);
         }
         else
         {
             sendType='0';
         }
        
         if(!Page.IsPostBack)
         {
             // With the DisplayDep permission the user may pick any unit; without it the list
             // holds only the user's own unit. Both branches bind the department list before the
             // receiver list, because the receiver query reads the department just selected.
             if(u.GetUserPermission(userID,(int)Enums.MailToOthers.DisplayDep)==(int)Enums.MailToOthers.DisplayDep)
             {
                ddlUnits.DataTextField ="Units";
                ddlUnits.DataValueField ="Units";
                ddlUnits.DataSource=d.GetDistinctUnits();
                ddlUnits.DataBind();
                GetDeptData(ddlUnits.Text);
                GetReceiverData(ddlUnits.Text,ddlDept.Text);
             } 
             else
             {
                ddlUnits.Items.Add(units);
                ddlUnits.SelectedValue=units;
                GetDeptData(ddlUnits.Text);
                GetReceiverData(ddlUnits.Text,ddlDept.Text);
             }
         }
    }

    #endregion
    #region 绑定部门及人员
    /// <summary>
    /// The argument is the unit value, not a department; the list shows the Dept column.
    /// </summary>
    private void  GetDeptData(string dept)
    {
        ddlDept.DataTextField="Dept";
        ddlDept.DataSource=d.GetDept(dept);
        ddlDept.DataBind();
    }

    private void GetReceiverData(string units,string dept)
    {
        listAccount.DataTextField="RealName";
        // Each person item's value is the UserID that btnSend later converts to an int.
        listAccount.DataValueField="UserID";
        listAccount.DataSource=d.GetUserMes(units,dept);
        listAccount.DataBind();
    }
    #endregion
    #region 页面控件事件
    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSend_Click(object sender, System.EventArgs e)
    {    
         if(listSendTo.Items.Count>0)
         {
            int i =0;
			// k only counts iterations while i walks the list from the front, so each chosen
			// person is posted exactly once, in list order.
			for(int k=listSendTo.Items.Count-1;k>=0;k--)
			{
                df.PostFile(recordID,userID, Convert.ToInt32(listSendTo.Items[i].Value.ToString()), sendType);
				i++;
			}
			// Removing from the end keeps the remaining indexes valid while the list is emptied.
			for(int j=listSendTo.Items.Count-1;j>=0;j--)
			{
                listSendTo.Items.Remove(listSendTo.Items[j]);
			}
			// 当是确认发送时改变接收箱的状态
			if(sendType=='1')
			{
				df.ChangeBox(recordID,userID,'1');
			}
			ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('发送成功！');</script>");
        }
		else
		{
			ClientScript.RegisterStartupScript(GetType(),"msg","<script>alert('请选择发送人员！');</script>");
		}
    }
    /// <summary>
    /// 全部到已选择框中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAllToR_Click(object sender, System.EventArgs e)
    {
        int i=0;
	    int k=listAccount.Items.Count;
		// Every pass takes index 0, because removing an item shifts the next one there; k only
		// makes the loop run once per original item.
		while(k>0)
		{
			listSendTo.Items.Add(listAccount.Items[i]);
			listAccount.Items.Remove(listAccount.Items[i]);
			k--;
		}
    }
    /// <summary>
    /// 到已选择框中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnToR_Click(object sender, System.EventArgs e)
    {
        int i=0;
	    int k=listAccount.Items.Count-1;
		// i moves on only past unselected items, because a removal moves the next item into slot
		// i, and k is lowered so it still marks the last index. Example with A selected, B not, C
		// selected: A moves (k 1), B is skipped (i 1), C moves (k 0), and the loop ends with B
		// left behind.
		while(i<=k)
		{
			if(listAccount.Items[i].Selected)
			{
				listSendTo.Items.Add(listAccount.Items[i]);
				listAccount.Items.Remove(listAccount.Items[i]);
				// The moved item is unselected so it does not arrive selected in the target list.
				listSendTo.Items[listSendTo.Items.Count-1].Selected=false;
				k--;
			}
			else
			{
				i++;
			}
		}
    }
    /// <summary>
    ///  移动选定的项目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnToL_Click(object sender, System.EventArgs e)
    {
        // Same walk as btnToR_Click, in the opposite direction.
        int i=0;
	    int k=listSendTo.Items.Count-1;
		while(i<=k)
		{
			if(listSendTo.Items[i].Selected)
			{
				listAccount.Items.Add(listSendTo.Items[i]);
				listSendTo.Items.Remove(listSendTo.Items[i]);
				listAccount.Items[listAccount.Items.Count-1].Selected=false;
				k--;
			}
			else
			{
				i++;
			}
		}
    }
    /// <summary>
    /// 移动所有项目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAllToL_Click(object sender, System.EventArgs e)
    {
        int i=0;
	    int k=listSendTo.Items.Count;
		// Same as btnAllToR_Click in reverse: index 0 is moved once per original item.
		while(k>0)
		{
			listAccount.Items.Add(listSendTo.Items[i]);
			listSendTo.Items.Remove(listSendTo.Items[i]);
			k--;
		}
    }
    protected void Button2_Click(object sender, System.EventArgs e)
    {
        // Only send types '0' to '3' redirect; any other value leaves the user on this page.
        switch(sendType)
        {
                case '0':
                		Response.Redirect("NiGao.aspx");
					    break;
				    case '1':
					    Response.Redirect("NiGaoAreadySend.aspx?SelID=2");
					    break;
				    case '2':
					    Response.Redirect("DocumentRegister.aspx");
					    break;
				    case '3':
					    Response.Redirect("DocumentChuanYue.aspx?selID=1");
					    break;
		}
    }


    protected void ddlUnits_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Departments are rebound first, so the receiver list uses the department selected after
        // that rebind.
        GetDeptData(ddlUnits.Text);
        GetReceiverData(ddlUnits.Text,ddlDept.Text);
    }

    protected void ddlDept_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        GetReceiverData(ddlUnits.Text,ddlDept.Text);
    }
    #endregion

}
