/*
 * Edits one address-book contact identified by the AutoID query value. Page_Load loads the record
 * into the form on the first request, and btnModify_Click writes the form back through the same
 * Resource object. The sel query value switches between shared and personal handling, both for the
 * category list and for the list page each exit redirects to. A contact owned by another user
 * sends the request back to that list.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EOffice.Web;
using EOffice.AccountsBLL;
using EOffice.EOfficeBLL;
using EOffice.Common;

public partial class Resource_AddressListEdit : BasePage
{
  /// <summary>
  /// Recreated on every request in Page_Load, which runs before the button handlers, so
  /// btnModify_Click relies on it, autoid and the user fields being set there.
  /// </summary>
  EOffice.EOfficeBLL.Resource rr;
  int autoid;
    int userid;
    string units;
    protected void Page_Load(object sender, EventArgs e)
    {
      rr = new EOffice.EOfficeBLL.Resource();
      GetPartUserMes();
      userid =this.UserID;
      units =this.Units;

        if (!IsPostBack)
        {
          //自定义类别标签
          if (Request.QueryString["sel"] == "1")//公共
          {
            ddlType.Items.Add("其他");
            ddlType.SelectedValue = "其他";
          }
          else
          {
            ddlType.DataTextField = "ContactType";
            ddlType.DataValueField = "ContactType";
            ddlType.DataSource = rr.GetContactTypeByUserID(userid);
            ddlType.DataBind();
          }
        }

        // A missing AutoID converts to 0.
        autoid = Convert.ToInt32(Request.QueryString["AutoID"]);
        // The owner check runs on postbacks too; the redirect in btnCancel_Click ends the request,
        // so nothing below runs for another user's contact.
        if (rr.GetUserIDByAutoID(autoid) != userid) btnCancel_Click(sender, e);//只能修改自己的联系人
        if (!IsPostBack)
        {

          rr.GetContacterMes(autoid);
          // The stored category is selected only if it matches an item's text; otherwise the list
          // keeps its default selection.
          for (int i = 0; i < ddlType.Items.Count; i++)
          {
            if (ddlType.Items[i].Text == rr.BelongsType) ddlType.SelectedValue = rr.BelongsType;
          }
            txtName.Text = rr.Name;

            // Any stored value other than the first option shows as the second.
            if (rr.Sex == "男") ddlSex.SelectedValue = "男";

            else ddlSex.SelectedValue = "女";

            txtDuty.Text = rr.Duty;

            txtDepName.Text = rr.DepName;

            txtDepAddress.Text = rr.DepAddress;

            txtDepZip.Text = rr.DepZip;

            txtDepPhone.Text = rr.DepPhone;

            txtDepFax.Text = rr.DepFax;

            txtFamilyAddress.Text = rr.FamilyAddress;

            txtFamilyPhone.Text = rr.FamilyPhone;

            txtFamilyZip.Text = rr.FamilyZip;

            txtEmail.Text = rr.Email;

            txtMemo.Text = rr.CMemo;

            txtOthers.Text = rr.Others;

            txtMobilePhone.Text = rr.MobilePhone;

            // These two boxes carry IsPublic and the release flag through the postback so the
            // update writes them back; they must hold numbers from 0 to 255 for Convert.ToByte in
            // btnModify_Click.
            TextBox1.Text = rr.IsPublic.ToString();

            TextBox2.Text = rr._IsRelease.ToString();

        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {

      if (Request.QueryString["sel"] == "1")
      {
        Response.Redirect("AddressListComm.aspx");
      }
      else
      {
        Response.Redirect("AddressListPersonal.aspx");
      }
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        // ListItem.ToString gives the item text, so category and sex are saved as displayed.
        rr.BelongsType = ddlType.Items[ddlType.SelectedIndex].ToString();
        rr.Name = txtName.Text.Trim();
        rr.Sex = ddlSex.Items[ddlSex.SelectedIndex].ToString();
        rr.DepName = txtDepName.Text.Trim();
        rr.Duty = txtDuty.Text.Trim();
        rr.DepAddress = txtDepAddress.Text.Trim();
        rr.DepZip = txtDepZip.Text.Trim();
        rr.DepPhone = txtDepPhone.Text.Trim();
        rr.DepFax = txtDepFax.Text.Trim();
        rr.FamilyAddress = txtFamilyAddress.Text.Trim();
        rr.FamilyZip = txtFamilyZip.Text.Trim();
        rr.FamilyPhone = txtFamilyPhone.Text.Trim();
        rr.MobilePhone = txtMobilePhone.Text.Trim();
        rr.Email = txtEmail.Text.Trim();
        rr.Others = txtOthers.Text.Trim();
        rr.CMemo = txtMemo.Text.Trim();
        // Owner and department come from the signed-in user, not from the form.
        rr.UserID = userid;
        rr.BelongsDep =units ;

        rr.IsPublic = Convert.ToByte(TextBox1.Text);

        rr._IsRelease = Convert.ToByte(TextBox2.Text);
        rr.AutoID = autoid;
        // A positive count means the update changed a row; otherwise an alert is shown and the
        // page stays.
        if (rr.UpdateContacter() > 0)
        {
          if (Request.QueryString["sel"] == "1")
          {
            Response.Redirect("AddressListComm.aspx");
          }
          else
          {
            Response.Redirect("AddressListPersonal.aspx");
          }
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('更新联系人出错！');</script>");
        }
    }
  
  
}
