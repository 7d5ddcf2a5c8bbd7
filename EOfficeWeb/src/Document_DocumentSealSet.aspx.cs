/*
 * Lets a user manage their unit's seal images and the users assigned to each seal. On every
 * request the page loads the unit's seals into the grid. When a SealID is in the query string, it
 * also fills the name and user fields for editing. Submitting uploads a new seal as a 120x120
 * thumbnail and assigns the chosen users. Updating can replace the image and rebuilds the user
 * assignments, keeping each returning user's existing seal password. Grid commands delete a seal,
 * reopen this page in edit mode, or open a separate per-user seal page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Common;
using System.Text.RegularExpressions;
using System.IO;
using EOffice.AccountsBLL;

public partial class Document_DocumentSealSet : EOffice.Web.BasePage
{


    protected string txtUserIDs="";
    protected string txtUserNames="";
    private string units;
    private byte[] ImageContent;
    private EOffice.EOfficeBLL.Document dc;
    /// <summary>
    /// Set in Page_Load from the query string; btnUpdate_Click relies on it because Load runs
    /// before postback click handlers.
    /// </summary>
    int sealID ;
    User u = new User();

    protected void Page_Load(object sender, EventArgs e)
    {
        base.GetPartUserMes();
        units = this.Units;
        dc = new EOffice.EOfficeBLL.Document();
        // Rebinds the grid on every request, postbacks included, so it always reflects the current
        // unit's seals.
        DataBinder();
        sealID = (Request.QueryString["SealID"]==null )?0:Convert.ToInt32(Request.QueryString["SealID"]);
        if (sealID >0 )
        {
            dc.GetUnitsSealBySealIDRetVoid(sealID);
            txtSealName.Text = dc.SealName;
            // The stored list is comma-wrapped, so ",3,7," trimmed becomes "3,7,". Splitting that
            // gives ["3","7",""], and the loop's Length - 1 bound skips the trailing empty entry.
            txtUserIDs = dc.GetUserIDsFromUserSeal(sealID).TrimStart(',');
            string[] userIDs = Regex.Split(txtUserIDs, ",");
            for (int i = 0; i < userIDs.Length - 1; i++)
            {
                txtUserNames += u.GetRealNameByUserID(Convert.ToInt32(userIDs[i])) + ",";
            }
        }

    }
    private void DataBinder()
    {
        GridView1.DataKeyNames = new string[] { "SealID" };
        GridView1.DataSource = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dc.GetUnitsSeal(units));
        GridView1.DataBind();
    }
    protected void btnSubmint_Click(object sender, EventArgs e)
    {

        // The checks run in order: file present, extension, size, then duplicate name. Only the
        // first failure is reported.
        if (File1.PostedFile.ContentLength != 0)
        {
            FileInfo fi = new FileInfo(File1.PostedFile.FileName);
            string type = fi.Extension.ToLower();
            if ((type != ".jpg") && (type != ".jpeg") && (type != ".bmp"))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件类型必须为JPG,JPEG,BMP格式！')</script>");
            }
            else if (File1.PostedFile.ContentLength > 1012000)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件太大，不能大于1M！')</script>");           
            }    
            else
            {
                try
                {
                    string sealName = txtSealName.Text.Trim();
                    if (dc.IsHaveUnitsSeal(units, sealName))
                    {
                        // Restores the user selection from the form so the picker keeps its values
                        // after the alert.
                        txtUserIDs = Request.Form["txtUserID"].ToString();
                        txtUserNames = Request.Form["txtUserName"].ToString();
                        ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签章已经存在！')</script>");
                        return;
                    }
                    //取得上传文件的绝对路径
                    EOffice.Components.Image p = new EOffice.Components.Image();
                    p.Path = File1.Value;
                    p.Width = 120;   //设定宽度120个像素
                    p.Height = 120;  //设定高度120个像素
                    MemoryStream ms = p.getThumb(File1.PostedFile.InputStream);
                    ImageContent = ms.GetBuffer();
               
                    // This local sealID shadows the field. It is the new seal's id, and user
                    // assignments run only when it is positive.
                    int sealID = dc.AppendSealPic(units, ImageContent, sealName);
                    if (sealID > 0)
                    {
                        string userIDs = Request.Form["txtUserID"].ToString();
                        string sealUserIDs=dc.GetUserIDsFromUserSeal (sealID);                        
                        string[] objUsers = Regex.Split(userIDs, ",");
                        string pwd = Utility.EncryptDES(Utility.InitialPassword, Utility.DesKey);
                        // The posted id list ends with a comma, so "3,7," splits into three parts
                        // and only the first two are used. The wrapped Contains check skips users
                        // already linked to the seal.
                        for (int i = 0; i < objUsers.Length-1; i++)
                        {
                            string userID=objUsers[i].ToString();
                            if (!sealUserIDs.Contains("," + userID + ","))
                            {
                                dc.AppendUserSeal(Convert.ToInt32(userID), sealID, pwd);
                            }               
                        }
                    }
                    // Clears the form and rebinds so the new seal appears in the grid.
                    txtSealName.Text = "";
                    txtUserIDs = "";
                    txtUserNames = "";
                    DataBinder();
                }
                catch (Exception ex)
                {
                    Error eee = new Error();
                    // Failures are only logged, and the user sees no message.
                    eee.Log(ex.ToString());
                }
            }
        }
        else
        {
            txtUserIDs = Request.Form["txtUserID"].ToString();
            txtUserNames = Request.Form["txtUserName"].ToString();
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个印章！')</script>"); 
        }
    }



    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument holds the grid row index, which is used to look up that row's SealID
        // data key.
        int index = Convert.ToInt32(e.CommandArgument);
        int sealid = Convert.ToInt32(GridView1.DataKeys[index]["SealID"]);
        if (dc.DelUnitsSeal(sealid))
        {
            DataBinder();
        }
    }
    protected void lbEdit_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string sealid = Convert.ToString(GridView1.DataKeys[index]["SealID"]);
        // Reloads this page with SealID so Page_Load fills the fields for editing.
        Response.Redirect("DocumentSealSet.aspx?SealID="+sealid+"");
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        if (sealID > 0)
        {
            // The image is optional here; without a new file only the user assignments change.
            if (File1.PostedFile.ContentLength != 0)
            {
                
                //取得上传文件的绝对路径
                EOffice.Components.Image p = new EOffice.Components.Image();
                p.Path = File1.Value;
                p.Width = 120;   //设定宽度120个像素
                p.Height = 120;  //设定高度120个像素
                MemoryStream ms = p.getThumb(File1.PostedFile.InputStream);
                ImageContent = ms.GetBuffer();
                dc.UpdateUnitsSeal(sealID, ImageContent);
            }

            // Snapshot taken before deletion so returning users can get their previous SealPwd
            // back.
            System.Data.DataTable oldUserSeals = DbTools.ConvertDataReaderToDataTable(dc.GetUserSeal(sealID));//原有人员保留其签章密码
            if (dc.DelUserSeal(sealID))
            {
                string userIDs = Request.Form["txtUserID"].ToString();
                // Read after deletion, so only assignments that survived DelUserSeal block
                // re-adding a user.
                string sealUserIDs = dc.GetUserIDsFromUserSeal(sealID);
                string[] objUsers = Regex.Split(userIDs, ",");
                string pwd = Utility.EncryptDES(Utility.InitialPassword, Utility.DesKey);
                for (int i = 0; i < objUsers.Length-1; i++)
                {
                    string userID=objUsers[i].ToString();
                    if (!sealUserIDs.Contains("," + userID + ","))
                    {
                        // Filters the snapshot with an expression such as "UserID=5". A match
                        // reuses that row's password; otherwise the encrypted initial password is
                        // used.
                        System.Data.DataRow[] oldUserSeal = oldUserSeals.Select("UserID=" + Convert.ToInt32(userID));
                        dc.AppendUserSeal(Convert.ToInt32(userID), sealID, oldUserSeal.Length > 0 ? oldUserSeal[0]["SealPwd"].ToString() : pwd);
                    }               
                }
            }

            // Only the user fields are cleared; the seal name stays and sealID still comes from
            // the query string.
            txtUserIDs = "";
            txtUserNames = "";
            DataBinder();

        }
        else
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个要更新的签章！')</script>");

    }
    protected void lbView_Command(object sender, CommandEventArgs e)
    {
        int index = Convert.ToInt32(e.CommandArgument);
        string sealid = Convert.ToString(GridView1.DataKeys[index]["SealID"]);
        // Opens a separate page for the selected seal, passing its id the same way the edit
        // command does.
        Response.Redirect("DocumentUserSeal.aspx?SealID=" + sealid + "");
        
    }
}
