/*
 * Enters or edits one user's personnel archive, identified by the "UserID" query value. Type=1
 * shows the submit button, and Type=2 shows the modify button and pre-fills the archive fields.
 * Both modes first fill the name, contact and department boxes from the user account. The submit
 * and modify handlers check an optional photo upload and store its bytes and a selected flag in
 * page fields. They then copy the text boxes into a new Archives object and call Create or
 * ArchivesUpdate, reporting the result in an alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;

using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;

public partial class Archives_NewArchives : EOffice.Web.BasePage
{
    /// <summary>
    /// Used in Page_Load to read the photo rows shown in the grid.
    /// </summary>
    private Archives a;
    private int intImageSize;
    private string strImageType;
    private Stream ImageStream;
    private byte[] ImageContent;
    /// <summary>
    /// "1" when a valid photo was uploaded on this request and "0" when none was. It is passed to
    /// Archives as IsSelImage.
    /// </summary>
    private string isSelImage;//判断是否选择了照片
    private int userid;
    protected int archivesID;
    public string suserid;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The user ID is parsed on every request, not just the first, because the submit and
        // modify handlers and FormatURL all need it.
        txtUserID.Text = Request.QueryString["UserID"].ToString();
        suserid = Request.QueryString["UserID"].ToString();
        userid = Convert.ToInt32(suserid);
       
        a = new EOffice.EOfficeBLL.Archives();
        // A Type value other than "1" or "2" runs neither block, so neither button's visibility is
        // set here.
        if (Request.QueryString["Type"] == "1")
        {
            btnSubmint.Visible = true;
            btnModify.Visible = false;
            
            if (!IsPostBack)
            {

                GetUserMesByUserID();
            }
        }
        if (Request.QueryString["Type"] == "2")
        {
            btnSubmint.Visible = false;
            btnModify.Visible = true;
           
            if (!IsPostBack)
            {
                // Runs before the archive values are copied, so the archive's Email, Dept, Duty
                // and PhoneOfHome overwrite the account values filled in by this call.
                GetUserMesByUserID();
                //获得档案其余信息
                EOffice.EOfficeBLL.Archives archives = new EOffice.EOfficeBLL.Archives(userid);
                txtNumber.Text = archives.Number;
                txtEmail.Text = archives.Email;
                txtNationality.Text = archives.Nationality;
                txtIDCard.Text = archives.IDCard;
                txtNativePlace.Text = archives.NativePlace;
                txtStatusOfMarry.Text = archives.StatusOfMarry;
                txtEducationalLevel.Text = archives.EducationalLevel;
                txtSpeciality.Text = archives.Speciality;
                txtGraduatedWhere.Text = archives.GraduatedWhere;
                txtInDeptDate.Text = archives.InDeptDate;
                txtDept.Text = archives.Dept;
                txtDuty.Text = archives.Duty;
                txtStatusOfPolitics.Text = archives.StatusOfPolitics;
                txtAddressOfHome.Text = archives.AddressOfHome;
                txtPhoneOfHome.Text = archives.PhoneOfHome;
                txtEmail.Text = archives.Email;
                txtStatusOfEducational.Text = archives.StatusOfEducational;
                txtExperiencOfWork.Text = archives.ExperiencOfWork;
                txtRelationOfSociety.Text = archives.RelationOfSociety;
                txtRecordOfEncouragement.Text = archives.RecordOfEncouragement;
                txtStatusOfDuty.Text = archives.StatusOfDuty;
                txtRecordOftrain.Text = archives.RecordOftrain;
                txtCMemo.Text = archives.CMemo;
                // The photo rows come back as a data reader and are converted to a DataTable
                // before being bound to the grid.
                SqlDataReader dr = a.GetImageMes(userid);
                DataGrid1.DataSource = EOffice.Components.DbTools.ConvertDataReaderToDataTable(dr);
                DataGrid1.DataBind();
            }
        }

    }
    /// <summary>
    ///根据条件显示姓名、性别、邮箱、单位、部门、电话 
    /// </summary>
    private void GetUserMesByUserID()
    {
        User user = new User();
        // Loads the account into the User object, whose properties then fill the read-only
        // identity boxes.
        user.GetAllUserMes(userid);
        txtRealName.Text = user.RealName;
        txtSex.Text = user.Sex;
        txtRealName.Text = user.RealName;
        txtEmail.Text = user.Email;
        txtDept.Text = user.Dept;
        txtDuty.Text = user.Duty;
        txtPhoneOfHome.Text = user.Phone;
    }
    /// <summary>
    /// 读取照片
    /// </summary>
    /// <param name="strArgument"></param>
    /// <returns></returns>
    protected string FormatURL(object strArgument)
    {
        // The argument is ignored. Every row gets the same URL, built from the page's current user
        // ID, for example "ReadImage.aspx?userid=42".
        return ("ReadImage.aspx?userid=" + userid);
    }

    /// <summary>
    /// 档案录入将数据提交给数据库
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmint_Click(object sender, EventArgs e)
    {
        // A name that is empty or only spaces stops the save with an alert. The modify handler has
        // no such check.
        if (txtRealName.Text.Trim() == "")
        {
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('姓名不能为空！')</script>");
        }
        else
        {
            // A non-zero length means a file was posted, so its extension and size are checked
            // before its bytes are kept.
            if (personImage.PostedFile.ContentLength != 0)
            {
                FileInfo PersonImage = new FileInfo(personImage.PostedFile.FileName);
                // The extension is lower-cased, so "Photo.JPG" gives ".jpg" and passes the
                // image-type check.
                String strext1 = PersonImage.Extension.ToLower();
                if (strext1 != ".gif" && strext1 != ".jpg" && strext1 != ".jpeg" && strext1 != ".png" && strext1 != ".bmp")
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件类型错误！')</script>");
                    return;
                }
                else
                {
                    // Sizes are compared in bytes. A 1,012,000-byte file is accepted and one of
                    // 1,012,001 bytes is rejected with an alert.
                    if (personImage.PostedFile.ContentLength > 1012000)
                    {
                        ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件太大，不能大于1M！')</script>");
                        return;
                    }
                    else
                    {
                        intImageSize = personImage.PostedFile.ContentLength;
                        strImageType = personImage.PostedFile.ContentType;
                        ImageStream = personImage.PostedFile.InputStream;
                        ImageContent = new byte[intImageSize];
                        // The whole upload is read with one Read call into an array sized to
                        // ContentLength.
                        ImageStream.Read(ImageContent, 0, intImageSize);
                        isSelImage = "1";
                    }
                }
            }
            else
            {
                // With no file, ContentLength is 0, so ImageContent becomes an empty array and
                // isSelImage is "0".
                intImageSize = personImage.PostedFile.ContentLength;
                strImageType = personImage.PostedFile.ContentType;
                ImageStream = personImage.PostedFile.InputStream;
                ImageContent = new byte[intImageSize];
                ImageStream.Read(ImageContent, 0, intImageSize);
                isSelImage = "0";
            }

            Archives archives = new Archives();
            // The short fields go through StringTools.InputText with 50 as its second argument.
            // The long free-text fields below are assigned as typed.
            archives.Number = StringTools.InputText(txtNumber.Text, 50);
            archives.Photo = ImageContent;
            archives.Nationality = StringTools.InputText(txtNationality.Text, 50);
            archives.IDCard = StringTools.InputText(txtIDCard.Text, 50);
            archives.NativePlace = StringTools.InputText(txtNativePlace.Text, 50);
            archives.StatusOfMarry = StringTools.InputText(txtStatusOfMarry.Text, 50);
            archives.EducationalLevel = StringTools.InputText(txtEducationalLevel.Text, 50);
            archives.Speciality = StringTools.InputText(txtSpeciality.Text, 50);
            archives.GraduatedWhere = StringTools.InputText(txtGraduatedWhere.Text, 50);
            archives.InDeptDate = StringTools.InputText(txtInDeptDate.Text, 50);
            archives.Dept = StringTools.InputText(txtDept.Text, 50);
            archives.Duty = StringTools.InputText(txtDuty.Text, 50);
            archives.StatusOfPolitics = StringTools.InputText(txtStatusOfPolitics.Text, 50);
            archives.AddressOfHome = StringTools.InputText(txtAddressOfHome.Text, 50);
            archives.PhoneOfHome = StringTools.InputText(txtPhoneOfHome.Text, 50);
            archives.Email = StringTools.InputText(txtEmail.Text, 50);
            archives.StatusOfEducational = txtStatusOfEducational.Text;
            archives.ExperiencOfWork = txtExperiencOfWork.Text;
            archives.RelationOfSociety = txtRelationOfSociety.Text;
            archives.RecordOfEncouragement = txtRecordOfEncouragement.Text;
            archives.StatusOfDuty = txtStatusOfDuty.Text;
            archives.RecordOftrain = txtRecordOftrain.Text;
            archives.CMemo = txtCMemo.Text;
            archives.UserID = userid;
            archives.IsSelImage = isSelImage;
            // The sign of the result selects the alert. A negative value is reported as a
            // duplicate archive number, a positive value as success, and zero as failure.
            int i = archives.Create();
            if (i < 0)
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('编号不能重复！');</script>");
            }
            else
            {
                if (i > 0)
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('档案入库成功！');</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('档案入库失败！');</script>");
                }
            }
        }
    }
    /// <summary>
    /// 修改将数据更新到数据库
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Uses the same photo checks as the submit handler. An invalid type or an oversized file
        // returns before anything is updated.
        if (personImage.PostedFile.ContentLength != 0)
        {
            FileInfo PersonImage = new FileInfo(personImage.PostedFile.FileName);
            String strext1 = PersonImage.Extension.ToLower();
            if (strext1 != ".gif" && strext1 != ".jpg" && strext1 != ".jpeg" && strext1 != ".png" && strext1 != ".bmp")
            {
                ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件类型错误！')</script>");
                return;
            }
            else
            {
                if (personImage.PostedFile.ContentLength > 1012000)
                {
                    ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('文件太大，不能大于1M！')</script>");
                    return;
                }
                else
                {
                    intImageSize = personImage.PostedFile.ContentLength;
                    strImageType = personImage.PostedFile.ContentType;
                    ImageStream = personImage.PostedFile.InputStream;
                    ImageContent = new byte[intImageSize];
                    ImageStream.Read(ImageContent, 0, intImageSize);
                    isSelImage = "1";
                }
            }
        }
        else
        {
            intImageSize = personImage.PostedFile.ContentLength;
            strImageType = personImage.PostedFile.ContentType;
            ImageStream = personImage.PostedFile.InputStream;
            ImageContent = new byte[intImageSize];
            ImageStream.Read(ImageContent, 0, intImageSize);
            isSelImage = "0";
        }

        // Builds the record the same way as the submit handler, keyed by the page's user ID, and
        // sends it to ArchivesUpdate.
        Archives archives = new Archives();
        archives.Number = StringTools.InputText(txtNumber.Text, 50);
        archives.Photo = ImageContent;
        archives.Nationality = StringTools.InputText(txtNationality.Text, 50);
        archives.IDCard = StringTools.InputText(txtIDCard.Text, 50);
        archives.NativePlace = StringTools.InputText(txtNativePlace.Text, 50);
        archives.StatusOfMarry = StringTools.InputText(txtStatusOfMarry.Text, 50);
        archives.EducationalLevel = StringTools.InputText(txtEducationalLevel.Text, 50);
        archives.Speciality = StringTools.InputText(txtSpeciality.Text, 50);
        archives.GraduatedWhere = StringTools.InputText(txtGraduatedWhere.Text, 50);
        archives.InDeptDate = StringTools.InputText(txtInDeptDate.Text, 50);
        archives.Dept = StringTools.InputText(txtDept.Text, 50);
        archives.Duty = StringTools.InputText(txtDuty.Text, 50);
        archives.StatusOfPolitics = StringTools.InputText(txtStatusOfPolitics.Text, 50);
        archives.AddressOfHome = StringTools.InputText(txtAddressOfHome.Text, 50);
        archives.PhoneOfHome = StringTools.InputText(txtPhoneOfHome.Text, 50);
        archives.Email = StringTools.InputText(txtEmail.Text, 50);
        archives.StatusOfEducational = txtStatusOfEducational.Text;
        archives.ExperiencOfWork = txtExperiencOfWork.Text;
        archives.RelationOfSociety = txtRelationOfSociety.Text;
        archives.RecordOfEncouragement = txtRecordOfEncouragement.Text;
        archives.StatusOfDuty = txtStatusOfDuty.Text;
        archives.RecordOftrain = txtRecordOftrain.Text;
        archives.CMemo = txtCMemo.Text;
        archives.UserID = userid;
        archives.IsSelImage = isSelImage;
        // Any positive count from ArchivesUpdate is reported as success, and zero or a negative
        // value as failure.
        if (archives.ArchivesUpdate() > 0)
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('成功更新用户信息!')</script>");
        else
            ClientScript.RegisterStartupScript(GetType(), "msg", "<script>alert('更新用户信息失败!')</script>");                                                 
    }
    /// <summary>
    ///取消 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Cancel leaves the page without saving anything.
        Response.Redirect("Index.aspx");
    }
}
