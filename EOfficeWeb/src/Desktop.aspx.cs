/*
 * Builds the desktop summary page on every request. After the base page's GetPartUserMes call, it
 * copies UserID and Units into fields and fills four DataLists. Bulletins and news come through
 * Databind, filtered by the user's unit. Mail and workflow items come from the Email and Document
 * business objects, keyed by the user ID. RetStr turns a message level into the markup shown
 * beside an item.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using System.Data.SqlClient;
using System.Data.Odbc;

public partial class Desktop : EOffice.Web.BasePage
{
    int userID; //用户ID
    string units;//用户单位
    string nickName;//用户昵称
    EOffice.EOfficeBLL.Email em;
    EOffice.EOfficeBLL.Document dc;

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        userID = UserID;
        units = Units;
        em = new EOffice.EOfficeBLL.Email();
        dc = new EOffice.EOfficeBLL.Document();
        //获取登陆用户名称
        nickName = this.Context.User.Identity.Name;
        //绑定公告信息
        Databind(dlBulletin, "公告",units);
        //绑定新闻信息
        Databind(dlNews, "新闻",units);
        //绑定邮件信息
        dlMail.DataSource = em.GetEmailReadOrNo(userID, 0);
        dlMail.DataBind();
        //绑定工作流信息
        dlMywork.DataSource = dc.GetMyDocumentFromOthers(userID, 0);
        dlMywork.DataBind();
    }
    /// <summary>
    /// 列表绑定
    /// </summary>
    /// <param name="DlName">绑定的控件</param>
    /// <param name="type">类型</param>
    /// <param name="Units">单位</param>
    private void Databind(DataList DlName, string type, string units)
    {
        // A fresh News object is made per call, and the list is bound to GetAllNewsMesDeskTop for
        // the given type text and unit, so each list is filled by its own query.
        EOffice.EOfficeBLL.News n = new EOffice.EOfficeBLL.News();

        DlName.DataSource = n.GetAllNewsMesDeskTop(type, units);
        DlName.DataBind();
    }
    /// <summary>
    /// 返回级别标识字符串
    /// </summary>
    /// <param name="str">消息级别</param>
    /// <returns></returns>
    protected string RetStr(string str)
    {
        string tempStr = "";
        // A null level also falls to the default branch, so only the exact 重要 text gets the red
        // label and every other value yields an empty string.
        switch (str)
        {
            case "重要":
                tempStr = "<font color='red'>重要</font>";
                break;
            default:
                tempStr = "";
                break;
        }
        return tempStr;
    }
}
