/*
 * Edits the field descriptions of one document template. StyleID and DescriptionID from the query
 * string pick the template and the field; an existing field is read into the form on first load,
 * the template's field grid is rebound on every request, and saving adds or updates a field and
 * then redirects back to the same template.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using EOffice.Components;

/// <summary>
/// 定义模板的字段：EditStyle.aspx 保存模板后转到此页
/// </summary>
public partial class Document_DefineStyle : EOffice.Web.BasePage
{
    private int styleID;
    /// <summary>
    /// 0 when the query value is absent, which puts the page in add mode.
    /// </summary>
    private int descriptionID;
    private EOffice.EOfficeBLL.Document dc;

    protected void Page_Load(object sender, EventArgs e)
    {
        dc = new EOffice.EOfficeBLL.Document();
        // int.Parse throws on a present but non-numeric value; only a missing key falls back to 0.
        styleID = Request.QueryString["StyleID"] != null ? int.Parse(Request.QueryString["StyleID"]) : 0;
        descriptionID = Request.QueryString["DescriptionID"] != null ? int.Parse(Request.QueryString["DescriptionID"]) : 0;
        // Only on first load, so a postback keeps the user's edits instead of reloading stored
        // values.
        if (descriptionID > 0 && !IsPostBack)
        {
            //修改时读出字段
            SqlDataReader dr = dc.GetDescription(descriptionID);
            try
            {
                if (dr.Read())
                {
                    ddlFieldName.SelectedValue = dr["Field_Name"].ToString();
                    txtFieldDescription.Text = dr["Field_Description"].ToString();
                    cbJudged.Checked = Convert.ToBoolean(dr["Judged"]);
                    cbMultiLine.Checked = Convert.ToBoolean(dr["MultiLine"]);
                    txtHeight.Text = dr["Height"].ToString();
                    txtWidth.Text = dr["Width"].ToString();
                    txtPosition.Text = dr["Position"].ToString();
                    txtExample.Text = dr["Example"].ToString();
                }
            }
            finally
            {
                dr.Close();
            }
        }
        // Runs on every request before any click handler; lbDel_Command binds again after deleting
        // so the removed row disappears.
        Bangding();
    }

    private void Bangding()
    {
        gvField.DataSource = DbTools.ConvertDataReaderToDataTable(dc.GetStyleDescription(styleID));
        gvField.DataBind();
    }

    protected void cmdSave_Click(object sender, EventArgs e)
    {
        if (txtFieldDescription.Text.Trim() == "")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('字段说明不能为空！');</script>");
            return;
        }
        int judged = cbJudged.Checked ? 1 : 0;
        int multiLine = cbMultiLine.Checked ? 1 : 0;
        if (descriptionID > 0)
        {
            // Convert.ToInt32 throws on an empty or non-numeric Height, Width or Position box;
            // only the description is checked above.
            dc.UpdateStyleDescription(descriptionID, styleID, ddlFieldName.SelectedValue, txtFieldDescription.Text.Trim(), judged, multiLine,
                Convert.ToInt32(txtHeight.Text), Convert.ToInt32(txtWidth.Text), Convert.ToInt32(txtPosition.Text), txtExample.Text);
        }
        else
        {
            dc.AddStyleDescription(styleID, ddlFieldName.SelectedValue, txtFieldDescription.Text.Trim(), judged, multiLine,
                Convert.ToInt32(txtHeight.Text), Convert.ToInt32(txtWidth.Text), Convert.ToInt32(txtPosition.Text), txtExample.Text);
        }
        // The redirect carries no DescriptionID: after editing field 7 of template 3 it goes to
        // DefineStyle.aspx?StyleID=3, which reopens in add mode.
        Response.Redirect("DefineStyle.aspx?StyleID=" + styleID);
    }

    protected void lbDel_Command(object sender, CommandEventArgs e)
    {
        // The clicked link's CommandArgument carries the field key and has to be numeric.
        dc.DeleteStyleDescription(Convert.ToInt32(e.CommandArgument));
        Bangding();
    }
}
