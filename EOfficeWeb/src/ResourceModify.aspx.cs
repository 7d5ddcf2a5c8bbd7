/*
 * Edits an existing resource identified by the AutoID query value. The first load fills the
 * category list, title, summary, content and recipients from the stored record. It also puts the
 * record's attachments into a session list, which the upload and delete handlers change and
 * rebind. On send, the fields are checked and the record is updated. Its attachment rows are then
 * deleted, and every entry in the session list is copied into a new per-user folder and saved
 * again.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using System.Text.RegularExpressions;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;
using EOffice.Components;
using Brettle.Web.NeatUpload;
using System.IO;
using System.Threading;

public partial class Resource_ResourceModify : BasePage
{

  public string SendToUnits = "";
 //人员UD
 public string SendToRealName = "";
  protected ArrayList upattlist = new ArrayList();//新上传到服务器的附件
  EOffice.EOfficeBLL.Resource r ;
  string units;
  //定义记录登录用户信息所需变量
  string dept;
  string realName;
  string nickName;
  int auotID = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
      //上传文件
      string upfile = "imgupload.aspx";

       

      

      //用javascript显示进度条
      Response.Write("<script>"
            + "function TALVADOR_OpenUpload(what){"
            + "window.open(\"" + upfile + "\",\"upload\",\"width=410,height=120,"
            + "left=0,top=0,scrollbars=0,status=0,resizable=0\");"
            + "}</script>");
      // A missing AutoID gives 0, while a non-numeric value makes int.Parse throw.
      auotID = Request.QueryString["AutoID"] != null? int.Parse(Request.QueryString["AutoID"]):0;
      r = new EOffice.EOfficeBLL.Resource();

      GetPartUserMes();
     
      units =this.Units;
      dept = this.Dept;
      realName =this.RealName;
      nickName=this.Context.User.Identity.Name;
      //发送到单位、部门和个人
      if (!IsPostBack)
      {
        // The list goes into session before attachments are added to it below. BindAttList reads
        // the session entry, so it sees them through the same instance.
        Session["upattlist"] = upattlist;
        DataSet ds = r.GetAllTreeNode(units);
        ddlClassName.DataSource = ds;
        ddlClassName.DataTextField = "ClassName";
        ddlClassName.DataValueField = "ChildID";
        ddlClassName.DataBind(); 
        r.GetResourceMesByAutoID(auotID);
      tbTitle.Text = r.RTitle;
      txtSummary.Text = r.RSummary;
      txtContent.Text = r.RContent;
      // The receiver field is either the literal all or an ID list whose leading comma, written by
      // btnSend_Click, is stripped next.
      if (String.Compare(r.RReceiverIDs, "all") == 0)
      {
        cbAll.Checked = true;
      }
      else
      {
        string receiverids = r.RReceiverIDs;
        //移除掉第一个逗号
        receiverids = receiverids.Substring(1);
        string[] SendIdAry = Regex.Split(receiverids, ",");
        User u = new User();
        string realname = "";
        // The last split part is skipped. For example, "3,7," splits into 3, 7 and an empty
        // string, so only 3 and 7 are looked up, giving "name3,name7,".
        for(int i=0;i<SendIdAry.Length-1;i++)
        {
          realname += u.GetRealNameByUserID(Int32.Parse(SendIdAry[i]))+",";
        }
        this.SendToRealName = realname; //显示姓名
        this.SendToUnits = receiverids;//弹出页面处理
      }
      DataView dv = ds.Tables[0].DefaultView;
      int classid= Convert.ToInt32(r.RChildClass);
      dv.RowFilter="ChildID="+classid;
      DataTable dt = dv.ToTable();
      ddlClassName.SelectedValue = classid.ToString();//设置类编号
      // Rows[0] requires the record's category to appear in the unit's tree. Column index 2 is
      // read as the display name.
      ddlClassName.SelectedItem.Text = dt.Rows[0][2].ToString() ;//显示类名
      //获取已经附件
        SqlDataReader ret = r.GetResourceAttachFile(auotID);
        try
        {
          while (ret.Read())
          {
            ResourceAttachFile raf = new ResourceAttachFile();
            raf.FileSize = (int)ret["FileSize"];
            raf.FileName = (string)ret["FileName"];
            raf.FileAuthor = (string)ret["FileAuthor"];
            raf.FileVisualPath = (string)ret["FileVisualPath"];
            upattlist.Add(raf);
          }
          BindAttList();
        }
        finally
        {
          ret.Close();
        }
      }
    }
    /// <summary>
    /// Rebuilds the list box from the session list with 1-based values. Item order matches the
    /// session list, which the delete handler depends on.
    /// </summary>
    private void BindAttList()
    {
      //绑定upattlist列表
      this.listUp.Items.Clear();
      int index = 0;

      //绑定上传附件列表
      ArrayList al = (ArrayList)Session["upattlist"];
      foreach (ResourceAttachFile raf in al)
      {
        index++;
        this.listUp.Items.Add(new ListItem(raf.FileName.ToString(), index.ToString()));
      }

    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
      string mtitle = tbTitle.Text.Trim();
      int classid = int.Parse(ddlClassName.SelectedValue.ToString());
      if (mtitle.Length > 300)
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题不能大于300字符!');</script>");
        return;
      }
      string msummary = txtSummary.Text.Trim();
      if (msummary.Length > 300)
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('摘要不能大于300字符!');</script>");
        return;
      }
      string mcontent = txtContent.Text.Trim();

      if (String.IsNullOrEmpty(mtitle))
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('标题不能为空!');</script>");
        return;
      }
      if (String.IsNullOrEmpty(msummary))
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('摘要不能为空!');</script>");
        return;
      }

      if (String.IsNullOrEmpty(mcontent))
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('内容不能为空!');</script>");
        return;
      }

      string SendToAllUnits = "";
      if (cbAll.Checked==true)
      {

        SendToAllUnits = "all";
      }
      else
      {
        // The picked IDs come from a plain posted form field. A leading comma is added so the
        // stored value starts with one, which Page_Load strips.
        SendToAllUnits = Request.Form["txtSendToUnits"].ToString();
        if (String.IsNullOrEmpty(SendToAllUnits))
        {
          ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('至少选择一个可以查询人员!');</script>");
          return;
        }
        SendToAllUnits = "," + SendToAllUnits;
      }

     
      //处理附件
      ArrayList upattlist = (ArrayList)Session["upattlist"];
      // Old attachment rows are deleted and rebuilt only after a positive update, so a failed
      // update leaves them as they were.
      if (r.UpdateResourceMes(auotID, mtitle, msummary, mcontent, classid, units, SendToAllUnits,realName) > 0)
      {
        //删除原来附件
        r.DelAttachFile(auotID);
        Random crandom = new Random();
        // A random number from 0 to 99999999 names the folder under AttachFiles\nickName for this
        // save.
        int proposeid = crandom.Next(100000000);
        string proposeid1 = proposeid.ToString();
        //创建目录
        string dirpath = Server.MapPath(".")  + "\\AttachFiles\\" + nickName + "\\" + proposeid1;
        Directory.CreateDirectory(dirpath);
        //添加以前的附件
        foreach (ResourceAttachFile raf in upattlist)
        {
          
          // Each file is copied from its current path into the new folder, and its path is
          // rewritten. If a file with that name is already there, the entry keeps its old path.
          // Every entry is then saved against the record.
          if (!File.Exists(dirpath + "\\" + raf.FileName))
          {
            File.Copy(Server.MapPath(".")   +  "\\" + raf.FileVisualPath, dirpath + "\\" + raf.FileName, true);
            Thread.Sleep(1000);
            string fpat = Server.MapPath(".")   + "\\" + raf.FileVisualPath.ToString().Replace(raf.FileName, "");
            Thread.Sleep(1000);
            raf.FileVisualPath = "\\AttachFiles\\" + nickName + "\\" + proposeid1 + "\\" + raf.FileName;
          }
          r.AttSend(auotID, raf);
        }
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('修改成功!');</script>");
        this.txtContent.Text = "";
        this.tbTitle.Text = "";
        this.txtSummary.Text = "";
        this.cbAll.Checked = false;
      }
      else
      {
        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('修改失败!');</script>");
      }
    }
   /// <summary>
    /// 删除操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAttFileDel_Click(object sender, EventArgs e)
    {

      ArrayList al = (ArrayList)Session["upattlist"];

      //删除已上传附件
      for (int i = this.listUp.Items.Count - 1; i >= 0; i--)
      {
        // The loop runs from the end so removals don't shift indices still to visit. The same
        // index is removed from the session list, which matches only because BindAttList added
        // items in list order.
        if (this.listUp.Items[i].Selected)
        {
          this.listUp.Items.RemoveAt(i);
          al.RemoveAt(i);
        }
      }



      Session["upattlist"] = al;
      // Recipient names posted back in txtSendTo are put into SendToRealName so the markup shows
      // them again after the postback.
      this.SendToRealName = Request.Form["txtSendTo"].ToString();  
    }
    /// <summary>
    /// 上传
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUploadAttFile_Click(object sender, EventArgs e)
    {
      Random crandom = new Random();
      // The random number joined with the user name names a temporary folder; for example, 4821
      // and user u1 give AttachFiles\tmp\4821u1.
      int proposeid = crandom.Next(100000000);
      string proposeid1 = proposeid.ToString();
  

      ArrayList al = (ArrayList)Session["upattlist"];
      string upfilename = "";
      //上传附件
      try
      {
        if (!Directory.Exists(Server.MapPath(".") + "\\AttachFiles\\tmp"))
          Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp");
        //创建目录
        Directory.CreateDirectory(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + proposeid1 + nickName);
        //添加到列表中
        long len = FileAttach.ContentLength; //附件大小
        // A missing or empty file has length 0 and gets only an alert, leaving the session list
        // unchanged.
        if (len > 0)
        {
          upfilename = Path.GetFileName(FileAttach.FileName);//附件名称

          ResourceAttachFile raf = new ResourceAttachFile();
          raf.FileSize = Convert.ToInt32(len);
          raf.FileName = upfilename;
          raf.FileAuthor = realName;//上传发送
          // The stored path is relative to the page folder; btnSend_Click later joins it with
          // Server.MapPath(".") to copy the file.
          raf.FileVisualPath = "\\AttachFiles\\tmp\\" + proposeid1 + nickName + "\\" + upfilename;
          //在server上保存文件
          FileAttach.MoveTo(Server.MapPath(".") + "\\AttachFiles\\tmp\\" + proposeid1 + nickName + "\\" + upfilename, MoveToOptions.Overwrite);               

          //将上传附件添加到collect
          al.Add(raf);
        }
        else
        {
          ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个文件！');</script>");
          return;
        }
        //重新设置Session
        Session["upattlist"] = al;
        //绑定附件列表
        BindAttList();
        this.SendToRealName = Request.Form["txtSendTo"].ToString();
      }
      catch (Exception ex)
      {
        // Failures are only logged, and the list box is not rebound in that case.
        Error err = new Error();
        err.Log(ex.ToString());
      }
    }
}
