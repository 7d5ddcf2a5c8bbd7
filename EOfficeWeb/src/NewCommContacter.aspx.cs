/*
 * Creates a contact record from a form. Page_Load builds a new Resource object and captures the
 * signed-in user's units and ID. btnSave_Click copies the trimmed form fields and those captured
 * values onto that object, then calls CreateContacter. A positive result sends the user to
 * AddressListComm.aspx; otherwise an alert script is registered and the page stays. Cancel returns
 * to the same list without saving.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;


using EOffice.EOfficeBLL;
using EOffice.Web;

public partial class Resource_NewCommContacter : BasePage, IRequiresSessionState
{
    Resource g;
    string units;
    int userid;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)(object)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Runs on every request, postbacks included, so the save handler always finds a fresh Resource
    /// object and current user data. GetPartUserMes is called before Units and UserID are read.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        g = new Resource();
        base.GetPartUserMes();
        units = this.Units;
        userid = UserID;
  
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Every contact saved here gets the same fixed values: BelongsType "其他", IsPublic 1 and
        // _IsRelease 0. Only the text fields and the sex selection vary.
        g.BelongsType = "其他";
        g.Name = txtName.Text.Trim();
        g.Sex = ddlSex.Items[ddlSex.SelectedIndex].ToString();
        g.DepName = txtDepName.Text.Trim();
        g.Duty = txtDuty.Text.Trim();
        g.DepAddress = txtDepAddress.Text.Trim();
        g.DepZip = txtDepZip.Text.Trim();
        g.DepPhone = txtDepPhone.Text.Trim();
        g.DepFax = txtDepFax.Text.Trim();
        g.FamilyAddress = txtFamilyAddress.Text.Trim();
        g.FamilyZip = txtFamilyZip.Text.Trim();
        g.FamilyPhone = txtFamilyPhone.Text.Trim();
        g.MobilePhone = txtMobilePhone.Text.Trim();
        g.Email = txtEmail.Text.Trim();
        g.Others = txtOthers.Text.Trim();
        g.CMemo = txtMemo.Text.Trim();
        g.UserID = userid;
        g.BelongsDep = units;
        g.IsPublic = 1;
        g._IsRelease = 0;

        if (g.CreateContacter() > 0)
        {
            Response.Redirect("AddressListComm.aspx");

        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('创建联系人出错！');</script>");
        }

    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddressListComm.aspx");
    }
}
