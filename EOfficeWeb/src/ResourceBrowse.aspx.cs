/*
 * Shows one resource, chosen by the autoid query value, with its attachments and replies.
 * Page_Load loads the record into the business object and copies its fields into protected strings
 * for the markup. It shows the reply table only for users with the release permission, then lists
 * attachment links and binds replies. The submit handler stores an encoded reply and rebinds the
 * list.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.Components;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Resource_ResourceBrowse : BasePage
{
  //公共变量
  protected string title;
  protected string indate;
  protected string content;
  protected string releasename;
  private int resourceid;
  EOffice.EOfficeBLL.Resource r;

    protected void Page_Load(object sender, EventArgs e)
    {

        // A missing autoid becomes 0, while a non-numeric one makes Convert.ToInt32 throw.
        resourceid = Request.QueryString["autoid"]!=null ? Convert.ToInt32(Request.QueryString["autoid"]):0;
      r = new EOffice.EOfficeBLL.Resource();
      GetPartUserMes();
      r.GetResourceMesByAutoID(resourceid);
      title = r.RTitle;
      indate = r.RInDate;
      content = r.RContent;
      releasename = r.RReleaseName;
      User u = new User();
      // The permission lookup returns the flag's own value when it is granted, so the test
      // compares for equality with that value.
      if (u.GetUserPermission(this.UserID, (int)Enums.Others.AllowReleaseResourceMes) == (int)Enums.Others.AllowReleaseResourceMes) 
      {
        tabreplay.Visible = true;
      }
      else
      {
        tabreplay.Visible = false;
      }
      SqlDataReader ret = r.GetResourceAttachFile(resourceid);
      try
      {
        int i = 0;
        while (ret.Read())
        {
          i++;
          TableRow tr = new TableRow();
          TableCell td = new TableCell();
          // Each link passes the URL-encoded stored path to Download.aspx and numbers attachments
          // from 1. Size is shown in whole KB by integer division, so 1500 bytes shows as 1KB.
          td.Text = "附件:&nbsp;<a href='Download.aspx?destFileName=" + Server.UrlEncode((string)ret["FileVisualPath"]) + "'><font color='red'>" + i + "、</font>" + Server.HtmlEncode((string)ret["FileName"]) + "(" + (int)ret["FileSize"] / 1024 + "KB)</a>&nbsp;&nbsp;";
          td.HorizontalAlign = HorizontalAlign.Left;
          tr.Cells.Add(td);
          tabAttFile.Rows.Add
              (tr);
        }
      }
      finally
      {
        // Closing in finally releases the reader even when building a row throws.
        ret.Close();
      }
      //回复
      //绑定回复内容
      dlDataBind();
    }
    private void dlDataBind()
    {
        DataList1.DataSource = r.GetResourceReplayMes(resourceid);
        
        DataList1.DataBind();
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
      string retext = StringTools.HtmlEnc(txtContent.Text.Trim());
     
      if (r.insertResourceMes(resourceid,RealName,retext) > 0)
      {
        txtContent.Text = "";//插入成功清空
        this.dlDataBind();
        ClientScript.RegisterStartupScript(this.GetType(), "insertResourceMes", "<script>alert('提交数据成功！');</script>");

      }
      else
      {
        ClientScript.RegisterStartupScript(this.GetType(), "insertResourceMes", "<script>alert('提交数据失败');</script>");
      }
    }
    protected void lbDel_Command(object sender, CommandEventArgs e)
    {

    }
}
