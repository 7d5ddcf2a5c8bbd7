/*
 * Manages the stored signature image of the user named by the userid query string. Page_Load
 * resolves that user on every request, so the button handler can rely on signaturePicUserID after
 * a postback. Submitting a BMP file shrinks it to a 160 by 40 thumbnail and either updates the
 * user's signature record or appends one. Submitting with no file deletes the record. Outcomes
 * show as startup alerts, and exceptions are logged.
 */
using System;
using System.Web;
using System.Web.SessionState;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Document_DocumentSignaturePicSet : EOffice.Web.BasePage, IRequiresSessionState
{
    /// <summary>
    /// Page fields do not survive postbacks, so Page_Load rebuilds this from the query string on
    /// each request; it stays 0 when no userid is given.
    /// </summary>
    private int signaturePicUserID;

    private EOffice.EOfficeBLL.Document dc;
    private User u;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A missing userid becomes "0", which skips the lookup below.
        string userid = Request.QueryString["UserID"] != null ? Request.QueryString["userid"].ToString() : "0";

        dc = new EOffice.EOfficeBLL.Document();
        u = new User();
        if (userid != "0")
        {
            // userid must be numeric here; e.g. ?userid=12 sets the ID to 12 and fills the name
            // box with user 12's real name.
            signaturePicUserID = Convert.ToInt32(userid);
            dc.GetSignaturePic(signaturePicUserID);
            txtName.Text = u.GetRealNameByUserID(this.signaturePicUserID);
           
        }
    }

    protected void btnSubmint_Click(object sender, System.EventArgs e)
    {
        // An empty upload means delete rather than save.
        if (File1.PostedFile.ContentLength != 0)
        {
            System.IO.FileInfo file = new System.IO.FileInfo(File1.PostedFile.FileName);
            string fileextension = file.Extension.ToLower();
            // Only the extension of the client's file name is checked, in lower case, so ".BMP"
            // also passes.
            if (fileextension != ".bmp")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件类型必须为BMP格式！')</script>");
            }
            else if (File1.PostedFile.ContentLength > 1012000)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('文件太大，不能大于1M！')</script>");
            }
            else if (this.txtName.Text == "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先选择一个用户！')</script>");
            }
            else
            {
                try
                {              
                    // Reloading the record sets UserSetID: a positive value means the user already
                    // has a signature row to update, otherwise a new one is appended.
                    dc.GetSignaturePic(this.signaturePicUserID);
                    
                    int docSetID = dc.UserSetID;

                    string realPath = File1.Value;
                    //根据输入的长宽由原图产生缩略图
                    EOffice.Components.Image i = new EOffice.Components.Image();
                    i.Width = 160;
                    i.Height = 40;

                    System.IO.MemoryStream ms = i.getThumb(this.File1.PostedFile.InputStream);

                    Byte[] mybyte = ms.GetBuffer();
                    if (docSetID > 0)
                    {
                        if (dc.UpdateSignaturePic(docSetID,mybyte) > 0)
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名更新成功！')</script>");
                        }
                    }
                    else
                    {
                        // A new row also gets the initial password, DES-encrypted with the shared
                        // key.
                        string password = EOffice.Components.Utility.EncryptDES(EOffice.Components.Utility.InitialPassword, EOffice.Components.Utility.DesKey);
                        if (dc.AppendSignaturePic(Convert.ToInt32(Request.QueryString["userid"]), password, mybyte) > 0)
                        {
                            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名保存成功！')</script>");
                        }
                    }
                }
                catch (Exception er)
                {
                    // Failures are only logged; no alert reaches the user.
                    Error err = new Error();
                    err.Log(er.ToString());

                }
            }
        }
        else
        {
            try
            {
                dc.GetSignaturePic(signaturePicUserID);
                int docSetID = dc.UserSetID;
                // With no existing row there is nothing to delete, so the user is asked to pick a
                // signature.
                if (docSetID > 0)
                {
                    dc.DelSignaturePic(docSetID);
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('签名删除成功！')</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请选择一个签名！')</script>");
                    
                }
            }
            catch (Exception er)
            {
                Error err = new Error();
                err.Log(er.ToString());
                
            }

        }
    }
}
