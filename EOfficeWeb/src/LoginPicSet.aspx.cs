/*
 * Manages login pictures, each tied to a month-and-day range stored with a fixed year. On the
 * first request it fills the unit list, with every unit for a super manager and only the user's
 * own unit otherwise, and fills both day lists with 1 to 31. The picture grid is rebound on every
 * request and again after each upload or delete. An upload is checked for type, size and an
 * existing picture for the range, then saved under images\LoginPic and recorded through EOfficer.
 * Changing a month refills that side's day list with the month's day count.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EOffice.Web;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using System.IO;

public partial class LoginPicSet : EOffice.Web.BasePage
{
    bool isSuperManage; //是否超级管理
    Dept d;
    EOffice.EOfficeBLL.EOfficer er;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        //验证超级管理员
        isSuperManage = base.IsSuperManager();
        d = new Dept();
        er = new EOfficer();
        if (!this.IsPostBack)
        {
            //获取所属单位信息
            if (isSuperManage)//判断是否超级管理
            {
                this.ddlUnits.DataTextField = "Units";
                this.ddlUnits.DataValueField = "Units";
                this.ddlUnits.DataSource = d.GetDistinctUnits();
                this.ddlUnits.DataBind();
            }
            else
            {
                string tmpStr = Units;
                ListItem lItem = new ListItem(tmpStr, tmpStr);
                this.ddlUnits.Items.Add(lItem);
            }
            DdlDayDataBind(31, ddlDayBegin);
            DdlDayDataBind(31, ddlDayEnd);
        }
        GetGvLoginPicDate();
    }
    private void GetGvLoginPicDate()
    {
        // DataKeyNames keeps LoginPicID per row. The delete and view commands read it by the row
        // index passed as the command argument.
        gvLoginPic.DataKeyNames = new string[] { "LoginPicID" };
        gvLoginPic.DataSource = er.GetLoginPicByUnits();
        gvLoginPic.DataBind();
    }

    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        // The year is fixed at 1900 so only month and day matter: month 3 and day 5 give 1900-3-5,
        // and ranges are compared within that one year.
        string strBegin = "1900-"+ddlMonthBegin.SelectedItem.Text + "-" + ddlDayBegin.SelectedItem.Text;
        string strEnd = "1900-" + ddlMonthEnd.SelectedItem.Text + "-" + ddlDayEnd.SelectedItem.Text;
        try
        {
            if (System.Convert.ToDateTime(strBegin) > System.Convert.ToDateTime(strEnd))
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
                return;
            }
            // A missing or empty upload has length zero and gets the choose-a-file notice.
            if (File1.PostedFile.ContentLength > 0)
            {
                // The limit is in bytes, and a file of exactly this size still passes.
                int MaxSize = 2020000;//图片大小不能大于2M
                FileInfo fy = new FileInfo(File1.PostedFile.FileName);
                // The extension is lower-cased first, so .JPG and .jpg count the same; only gif,
                // jpg, jpeg and bmp pass.
                string extent = fy.Extension.ToLower();
                string pic = fy.Name;
                if (extent != ".gif" && extent != ".jpg" && extent != ".jpeg" && extent != ".bmp")
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件类型为GIF,JPG,BMP！');</script>");
                    return;
                }
                if (File1.PostedFile.ContentLength > MaxSize)
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件不能大于2M！');</script>");
                    return;
                }
                // Rejects the upload when IsHaveLoginPicDate returns any row for the range, so
                // nothing is saved for a range already taken.
                if (er.IsHaveLoginPicDate(strBegin, strEnd).Tables[0].Rows.Count > 0)
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('此日期已经设置图片！');</script>");
                    return;
                }
                // Prefixing the current time as yyMMddHHmm makes same-named uploads in different
                // minutes distinct.
                pic = DateTime.Now.ToString("yyMMddHHmm") + pic;

                // The file is written before the database record, under images\LoginPic beneath
                // the page's folder. Delete uses the same folder.
                File1.PostedFile.SaveAs(HttpContext.Current.Server.MapPath(".") + "\\images\\LoginPic\\" + pic);
                DateTime beginDate = System.Convert.ToDateTime(strBegin);
                DateTime endDate = System.Convert.ToDateTime(strEnd);

                er.SetLoginPic(pic, beginDate, endDate);

                GetGvLoginPicDate();
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
                return;
            }
        }
        catch
        {
            // Any exception in the steps above, including a date string that does not convert,
            // ends here and shows the choose-a-file notice.
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
        }
    }

    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        int loginPicID = System.Convert.ToInt32(this.gvLoginPic.DataKeys[index]["LoginPicID"]);
        // The stored name is read before the record is deleted, so the file path can still be
        // built.
        string picName = er.GetLoginPicName(loginPicID);
        er.DelLoginPic(loginPicID);
        try
        {
            // A failed file delete is ignored, so the grid is still refreshed when the file is
            // already gone.
            File.Delete(Server.MapPath(".")+"\\images\\LoginPic\\"+picName);
        }
        catch
        { }
        GetGvLoginPicDate();
    }
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        int index = System.Convert.ToInt32(e.CommandArgument);
        string loginPicID = System.Convert.ToString(this.gvLoginPic.DataKeys[index]["LoginPicID"]);
        // The key travels to LoginPicShow.aspx in the query string.
        Response.Redirect("LoginPicShow.aspx?loginPicID=" + loginPicID);
    }
    protected void ddlMonthBegin_SelectedIndexChanged(object sender, EventArgs e)
    {
        string month = ddlMonthBegin.SelectedItem.Text;
        // The day list is emptied first so the refill does not append to the old days.
        DdlDayDataRemove(ddlDayBegin);
        // February gets 29 days; months 4, 6, 9 and 11 get 30; the rest get 31.
        switch (month)
        {
            case "1":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "2":
                DdlDayDataBind(29, ddlDayBegin);
                break;
            case "3":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "4":
                DdlDayDataBind(30, ddlDayBegin);
                break;
            case "5":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "6":
                DdlDayDataBind(30, ddlDayBegin);
                break;
            case "7":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "8":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "9":
                DdlDayDataBind(30, ddlDayBegin);
                break;
            case "10":
                DdlDayDataBind(31, ddlDayBegin);
                break;
            case "11":
                DdlDayDataBind(30, ddlDayBegin);
                break;
            case "12":
                DdlDayDataBind(31, ddlDayBegin);
                break;
        }
    }
    private void DdlDayDataBind(int num, DropDownList dl)
    {
        // Appends days 1 to num with matching text and value, so num 30 adds 1 through 30.
        for (int i = 1; i <= num; i++)
        {
            ListItem lt = new ListItem(i.ToString(), i.ToString());
            dl.Items.Add(lt);
        }
    }
    private void DdlDayDataRemove(DropDownList dl)
    {
        int count = dl.Items.Count;
        // Items.Remove with a string removes the item matching that string, so counting from 0 up
        // to the item count clears a list of 1 to N. With 31 items it removes 1 through 31, and 0
        // matches nothing.
        for (int i = 0; i <= count; i++)
        {
            dl.Items.Remove(i.ToString());
        }
    }
    protected void ddlMonthEnd_SelectedIndexChanged(object sender, EventArgs e)
    {
        string month = ddlMonthEnd.SelectedItem.Text;
        // Same refill as for the start month, applied to the end day list.
        DdlDayDataRemove(ddlDayEnd);
        switch (month)
        {
            case "1":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "2":
                DdlDayDataBind(29, ddlDayEnd);
                break;
            case "3":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "4":
                DdlDayDataBind(30, ddlDayEnd);
                break;
            case "5":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "6":
                DdlDayDataBind(30, ddlDayEnd);
                break;
            case "7":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "8":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "9":
                DdlDayDataBind(30, ddlDayEnd);
                break;
            case "10":
                DdlDayDataBind(31, ddlDayEnd);
                break;
            case "11":
                DdlDayDataBind(30, ddlDayEnd);
                break;
            case "12":
                DdlDayDataBind(31, ddlDayEnd);
                break;
        }
    }
    protected string GetStr(string inputStr)
    {
        
        inputStr = System.Convert.ToDateTime(inputStr).ToShortDateString();
        // ToShortDateString follows the server's culture. With a year-first pattern such as
        // yyyy-M-d, skipping five characters drops the year and separator and leaves month and
        // day.
        return inputStr.Substring(5);
    }

}
