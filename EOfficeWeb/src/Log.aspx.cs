/*
 * Lists, searches, exports and deletes log records, paged sixteen rows at a time. Page_Load runs
 * on every request and picks the DataSet by the sel query value and the user's permissions.
 * Holders of the DisplayDep flag can pick any unit and see all logs; everyone else is pinned to
 * their own unit. The search button turns form input into a sel=1 query and transfers back here,
 * where GetSearchMes reads it. Since ds is rebuilt in Page_Load, export writes the same rows the
 * grid lists, and Page_LoadComplete binds the grid after any click handler has run.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;
using EOffice.AccountsBLL;
using System.Data.SqlClient;
using EOffice.Common;

public partial class Log : EOffice.Web.BasePage
{
    string units;//用户单位
    int userID;//用户ID
    EOfficer er;
    EOffice.AccountsBLL.User u;
    Dept d;
    DataSet ds;//数据集
    string sel;//权选择
    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        units = Units;
        userID = UserID;
        er = new EOfficer();
        u = new EOffice.AccountsBLL.User();
        d = new Dept();
        //判断种类
        sel = Request.QueryString["sel"] != null ? Request.QueryString["sel"].ToString() : "0";
        // GetUserPermission returns the flag itself when the user holds it. Comparing the result
        // to the same flag is the permission test used here for unit scope, delete and export
        // alike.
        if (u.GetUserPermission(userID, (int)Enums.ShowOthersLog.DisplayDep) == (int)Enums.ShowOthersLog.DisplayDep)
        {
            // The list of all units is bound only on the first request. On postbacks the dropdown
            // keeps its view-state items and selection.
            if (!IsPostBack)
            {
                this.ddlUnits.DataTextField = "Units";
                this.ddlUnits.DataSource = d.GetDistinctUnits();
                this.ddlUnits.DataBind();
            }
            switch (sel)
            {
                case "1":
                    ds = GetSearchMes();
                    break;
                default:
                    ds = er.GetLogMes();
                    break;
            }
        }
        else
        {
            // Without the unit permission, the dropdown is rebuilt on every request with just the
            // user's own unit, so search, delete and the no-login query can only name that unit.
            ddlUnits.Items.Clear();
            ddlUnits.Items.Add(units);
            ddlUnits.Text = units;
            switch (sel)
            {
                case "1":
                    ds = GetSearchMes();
                    break;
                default:
                    ds = er.GetLogMes(units);
                    break;
            }
        }
        //是否可以删除
        if (u.GetUserPermission(userID, (int)Enums.ShowOthersLog.DisplayDel) == (int)Enums.ShowOthersLog.DisplayDel)
        {
            this.btnDel.Visible = true;
        }
        else
        {
            this.btnDel.Visible = false;
        }
        //是否可以导出
        if (u.GetUserPermission(userID, (int)Enums.ShowOthersLog.DisplayExport) == (int)Enums.ShowOthersLog.DisplayExport)
        {
            this.btnExport.Visible = true;
        }
        else
        {
            this.btnExport.Visible = false;
        }
        // Only the source is set here; the grid reads the current page in Page_LoadComplete.
        PageNavigation1.PageSize = 16;
        PageNavigation1.DataSource = ds;
    }
    /// <summary>
    /// 返回查询信息
    /// </summary>
    /// <returns></returns>
    private DataSet GetSearchMes()
    {
        // The units query value is honoured only for users with the unit permission. Everyone else
        // searches their own unit whatever the query string says.
        string units = u.GetUserPermission(userID, (int)Enums.ShowOthersLog.DisplayDep) == (int)Enums.ShowOthersLog.DisplayDep ? Request.QueryString["units"] : this.units;
        string realName = Request.QueryString["realName"];
        string beginDate = Request.QueryString["beginDate"];
        string endDate = Request.QueryString["endDate"];

        return er.GetLogMesBySearch(units, realName, beginDate, endDate);
    }
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        string units = this.ddlUnits.Text;
        string realName = this.txtName.Text.Trim();
        string begindate = this.begindate.Text.Trim();
        string enddate = this.enddate.Text.Trim();
        // Dates are compared only when both are filled, so either may be left empty for an
        // open-ended search.
        if (!string.IsNullOrEmpty(begindate) && !string.IsNullOrEmpty(enddate))
        {
            if (System.Convert.ToDateTime(begindate) > System.Convert.ToDateTime(enddate))
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
                return;
            }
        }
        // The values are URL-encoded into the query so that Page_Load on the transferred request
        // takes the sel=1 branch and GetSearchMes reads them back.
        Server.Transfer("Log.aspx?sel=1&units="+Server.UrlEncode(units)+"&realName="+Server.UrlEncode(realName)+"&beginDate="+Server.UrlEncode(begindate)+"&endDate="+Server.UrlEncode(enddate));
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // Runs after Page_Load and the postback event handlers, so the grid shows the source
        // chosen on this request.
        this.GridView1.DataSource = this.PageNavigation1.GetPage();
        this.GridView1.DataBind();
    }
    /// <summary>
    /// 导出到Excle
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // ds was filled by Page_Load on this same postback, so the export holds every row of the
        // current listing or search, not just the visible page.
        this.CreateExcel(ds, "1", "LogMes.xls");
    }
    /// <summary>
    /// 导出文件函数
    /// </summary>
    /// <param name="ds"></param>
    /// <param name="typeid"></param>
    /// <param name="FileName"></param>
    public void CreateExcel(DataSet ds, String typeid, string FileName)
    {
        System.Web.HttpResponse resp;
        resp = Page.Response;
        // Output is tab-separated text in GB2312 under the Excel content type, sent as an
        // attachment with the given file name.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string colHeaders = "", ls_item = "";
        int i = 0;
        DataTable dt = ds.Tables[0];
        DataRow[] myRow = dt.Select("");
        if (typeid == "1")
        {
            resp.ContentType = "application/ms-excel";
            // Every column but the last ends in a tab. The loop leaves i at the last index, so the
            // next line appends that caption with a newline: columns A, B, C give A, tab, B, tab,
            // C, newline.
            for (i = 0; i < dt.Columns.Count - 1; i++)
            {
                colHeaders += dt.Columns[i].Caption.ToString() + "\t";
            }
            colHeaders = colHeaders + dt.Columns[i].Caption.ToString() + "\n";
            resp.Write(colHeaders);
            //写出数据
            foreach (DataRow row in myRow)
            {
                for (i = 0; i < dt.Columns.Count - 1; i++)
                {
                    if (row[i].ToString().Equals(null))
                    {
                        ls_item += "\t";
                    }
                    else
                    {
                        // Line breaks inside a value are removed so each record stays on one line
                        // of the sheet.
                        ls_item += row[i].ToString().Replace("\r\n", "") + "\t";
                    }
                }
                ls_item = ls_item + row[i].ToString() + "\n";
                resp.Write(ls_item);
                // Cleared after each write so every row is sent on its own.
                ls_item = "";
            }
        }
        else if (typeid == "2")
        {
            // Typeid 2 writes the whole DataSet as XML instead; any other typeid sends only the
            // headers.
            resp.Write(ds.GetXml());
        }
        // Ending the response stops the rest of the page from rendering into the downloaded file.
        resp.End();
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string units = this.ddlUnits.Text;
        string begindate = this.begindate.Text.Trim();
        string enddate = this.enddate.Text.Trim();
        // Unlike search, deletion requires both dates, and it rejects a start later than the end.
        if (!string.IsNullOrEmpty(begindate) && !string.IsNullOrEmpty(enddate))
        {
            if (System.Convert.ToDateTime(begindate) > System.Convert.ToDateTime(enddate))
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
                return;
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请输入一个日期段！');</script>");
            return;
        }
        // DelLog returns a count. A positive count redirects to a fresh listing with sel=0; zero
        // leaves the page with a notice.
        if (er.DelLog(units,begindate, enddate) > 0)
        {
            Response.Redirect("Log.aspx?sel=0");
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('没有相应的日志记录被删除！');</script>");
        }
    }
    /// <summary>
    /// 查询未登陆记录
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string units = this.ddlUnits.Text;
        string begindate = this.begindate.Text.Trim();
        string enddate = this.enddate.Text.Trim();
        // Both dates are required. When the start is not after the end, the unit and dates go to
        // Msg/NoLogin.aspx in its query string.
        if (!string.IsNullOrEmpty(begindate) && !string.IsNullOrEmpty(enddate))
        {
            if (System.Convert.ToDateTime(begindate) > System.Convert.ToDateTime(enddate))
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('开始日期不能大于结束日期！');</script>");
            }
            else
            {
                Response.Redirect("Msg/NoLogin.aspx?units=" + units + "&begindate=" + begindate + "&enddate=" + enddate);
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('请填写开始日期和结束日期！');</script>");
        }

    }
}
