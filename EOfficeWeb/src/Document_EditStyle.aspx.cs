/*
 * Creates or edits a document template: its name, remark, unit, category, an optional fixed
 * workflow and an optional uploaded file. Page_Load fills the dropdowns on first load and
 * preselects a flow when FlowID is in the query string. When StyleID is given, it loads the stored
 * template through Bangding. cmdOK_Click saves through the Document business object and stores
 * each upload in its own random folder under Template. It removes the old folder when a file is
 * cleared or replaced, then transfers to DefineStyle.aspx with the template ID.
 */
using System;
using System.IO;
#region 增加引用命名空间
using EOffice.AccountsBLL;
using EOffice.Components;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using EOffice.EOfficeBLL;
#endregion

public partial class Document_EditStyle : EOffice.Web.BasePage
{
    private int userID;
    private string units;
    private string nickName;
    private int FlowID;
    public int styleID = 0;
    Dept d;
    EOffice.EOfficeBLL.Document dc;
    private string fileTemplateVisualPath;
    private string fileTemplateName;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        units = Units;
        nickName =this.Context.User.Identity.Name;
        d = new Dept();
        dc = new EOffice.EOfficeBLL.Document();
        // An absent FlowID gives 0, meaning no flow to preselect; int.Parse throws on a
        // non-numeric value.
        FlowID = Request.QueryString["FlowID"] != null ? int.Parse(Request.QueryString["FlowID"]) : 0;
        if (!IsPostBack)
        {
            // A super manager may pick any unit; everyone else gets a list holding only their own
            // unit.
            if (this.IsSuperManager())
            {
                ddlUnits.DataTextField = "Units";
                ddlUnits.DataValueField = "Units";
                ddlUnits.DataSource = d.GetDistinctUnits();
                ddlUnits.DataBind();
            }
            else
            {
                ddlUnits.Items.Clear();
                ddlUnits.Items.Add(units);
                ddlUnits.Text = units;
            }
        }
        // StyleID 0 means a new template; cmdOK_Click replaces it with the ID that AddStyle
        // returns.
        styleID = Request.QueryString["StyleID"] != null ? int.Parse(Request.QueryString["StyleID"].ToString()) : 0;

        if (!IsPostBack)
        {
           ddlFlowType.DataSource = dc.GetFlowDescriptionView(units);
           ddlFlowType.DataTextField = "sType";
           ddlFlowType.DataBind();
            // The placeholder is appended after binding and then selected, so no flow type is
            // chosen initially.
            ddlFlowType.Items.Add("-请选择-");
            ddlFlowType.SelectedValue = "-请选择-";
            ddlFlowName.Items.Add("-无固定流程选择-");
            // The no-fixed-flow item uses its text as its value. cmdOK_Click compares against this
            // text and saves FlowId 0 when it is selected.
            ddlFlowName.Items.FindByText("-无固定流程选择-").Value = "-无固定流程选择-";
       }
        if(FlowID!=0)
        {
            if (!IsPostBack)
            {
                // Fills dc.Title and dc.SType for the given flow; the flow's type and title then
                // select the matching items by text.
                dc.GetFlowDescription(FlowID);
                string flowName = dc.Title;
                string flowType = dc.SType;
                
                ddlFlowType.SelectedIndex = ddlFlowType.Items.IndexOf(ddlFlowType.Items.FindByText(flowType));
                ddlFlowName.Items.Clear();
                ddlFlowName.DataSource = dc.GetFlowNameView(units, flowType);
                ddlFlowName.DataTextField = "Title";
                ddlFlowName.DataValueField = "AutoID";
                ddlFlowName.DataBind();
                // Added after binding so the no-flow choice stays available alongside the flows of
                // this type.
                ddlFlowName.Items.Add("-无固定流程选择-");
                ddlFlowName.Items.FindByText("-无固定流程选择-").Value = "-无固定流程选择-";
                

                ddlFlowName.SelectedIndex = ddlFlowName.Items.IndexOf(ddlFlowName.Items.FindByText(flowName));
            }
        }
       
       if (!IsPostBack)
       {
           ddlStyleType.DataTextField = "StyleType";
           ddlStyleType.DataValueField = "StyleTypeID";
           System.Data.DataSet ds = dc.GetStyleType(units);

           if (ds.Tables[0].Rows.Count == 0)
           {
               // With no categories, a placeholder is the only item, and cmdOK_Click refuses to
               // save while it is selected.
               ddlStyleType.Items.Add("-无模板类别-");
               ddlStyleType.Items.FindByText("-无模板类别-").Value = "-无模板类别-";
               
           }
           else
           {
               ddlStyleType.DataSource=ds;
               ddlStyleType.DataBind();
           }
            
       }
        // Bangding runs only on first load in edit mode; on every postback the template link and
        // the clear checkbox are hidden again.
        if (styleID > 0 && !this.Page.IsPostBack)
            Bangding();
        else
        {
            Template.Visible = false;
            cbClear.Visible = false;
        }
    }
    /// <summary>
    /// 修改时对置于页面的值的设置
    /// </summary>
    private void Bangding()
    {
        // The reader is closed in finally whether or not a row was found.
        System.Data.SqlClient.SqlDataReader sdr = dc.GetStyle(styleID, units, "1");
        try
        {
            if (sdr.Read())
            {
                txtStyleName.Text = sdr["Style_Name"].ToString();
                // Unit and category are selected by value; a value missing from the list gives
                // IndexOf -1, which clears the selection.
                ddlUnits.SelectedIndex = ddlUnits.Items.IndexOf(ddlUnits.Items.FindByValue(sdr["Units"].ToString()));
                ddlStyleType.SelectedIndex = ddlStyleType.Items.IndexOf(ddlStyleType.Items.FindByValue(sdr["StyleTypeID"].ToString()));
                txtStyleRemark.Text = sdr["Style_Remark"].ToString();
                // The link points DownLoad.aspx at the stored path, URL-encoded in the query
                // string, with the HTML-encoded file name as its text.
                lblTemplate.Text = "<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(sdr["FileVisualPath"].ToString()) + "'>" + Server.HtmlEncode(sdr["Template"].ToString().Trim()) + "</a>";
                // An empty Template column means no file is attached, so neither the link nor the
                // clear checkbox is offered.
                if ((string)sdr["Template"] == "")
                {
                    Template.Visible = false;
                    cbClear.Visible = false;
                }
                else
                {
                    Template.Visible = true;
                    cbClear.Visible = true;
                }
            }
            else
            {
                Template.Visible = false;
            }
        }
        finally
        {
            if (sdr != null)
            {
                sdr.Close();
            }
        }
    }
    /// <summary>
    /// 上传模板文件
    /// </summary>
    /// <param name="hif"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string UploadFile(HtmlInputFile hif, string fileName)
    {
        Random r = new Random();
        int ir = r.Next(100000000);
        string sr = ir.ToString();

        string serverPath = Server.MapPath(".") + "\\Template\\" + nickName+"\\"+sr;
        Directory.CreateDirectory(serverPath);
        hif.PostedFile.SaveAs(serverPath + "\\" + fileName);
        hif = null;
        // The returned path is relative to this page's folder, the form that the deletion code in
        // cmdOK_Click joins back to MapPath(".").
        string filePath = "\\Template\\" + nickName +"\\"+ sr + "\\" + fileName;
        return filePath;
    }
    protected void cmdOK_Click(object sender, EventArgs e)
    {
        if (ddlStyleType.SelectedItem.Text == "-无模板类别-")
        {
            ClientScript.RegisterStartupScript(this.GetType(), "msg", "<script>alert('请先设置模板类别！');</script>");
        }
        else{
            int FlowId = 0;
            int StyleType = Convert.ToInt32(ddlStyleType.SelectedItem.Value);
            // FlowId stays 0 when the no-fixed-flow item is chosen; otherwise the selected value
            // is the flow's AutoID.
            if (ddlFlowName.Text != "-无固定流程选择-")
            {
                FlowId = Convert.ToInt32(ddlFlowName.SelectedValue);
            }
            try {
                HtmlForm hf = (HtmlForm)this.Page.FindControl("mEditStyle");
                HtmlInputFile hif = (HtmlInputFile)hf.FindControl("fileTemplate");
                string sdescription = StringTools.InputText(txtStyleRemark.Text, 300);
           
                if (styleID == 0)//新建模板
                {
                    
                    string fileName = Path.GetFileName(hif.PostedFile.FileName);
                    string fileVisualPath;
                    // A template may be created without a file, in which case both the file name
                    // and the path are stored empty.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        fileVisualPath = UploadFile(hif, fileName);
                    }
                    else
                    {
                        fileVisualPath = "";
                    }
                    // AddStyle's return value becomes styleID, which the transfer at the end
                    // passes on.
                    styleID = dc.AddStyle(txtStyleName.Text, sdescription, fileName, fileVisualPath, ddlUnits.Text, "0", FlowId, StyleType);
                    
                }
                else//更改模板
                {
                    if (cbClear.Checked)//如果点击了清除
                    {
                        // The stored file name and path are read again so the old file's folder
                        // can be located.
                        SqlDataReader sdr2 = dc.GetStyle(styleID, units, "1");
                        try
                        {
                            if (sdr2.Read())
                            {
                                fileTemplateName = (string)sdr2["Template"];
                                fileTemplateVisualPath = (string)sdr2["FileVisualPath"];
                            }
                        }
                        finally
                        {
                            if (sdr2 != null)
                                sdr2.Close();
                        }
                        string serverPath2 = Server.MapPath(".") + fileTemplateVisualPath.Replace(fileTemplateName, "");
                        // Deletion is skipped for physical paths of 40 characters or fewer, but
                        // the record is updated either way.
                        if (serverPath2.Length > 40)
                        {
                            Directory.Delete(serverPath2, true);
                        }
                        // 'Clear' with an empty path is the marker passed to UpdateStyle when the
                        // file is removed.
                        dc.UpdateStyle(styleID, txtStyleName.Text, txtStyleRemark.Text, "Clear", "", ddlUnits.Text, FlowId, StyleType);
                        
                    }
                    else
                    {
                        string fileName = Path.GetFileName(hif.PostedFile.FileName);
                        if (fileName != "")//如果要更换文件
                        {
                            SqlDataReader sdr1 = dc.GetStyle(styleID, units, "1");
                            try
                            {
                                if (sdr1.Read())
                                {
                                    fileTemplateName = (string)sdr1["Template"];
                                    fileTemplateVisualPath = (string)sdr1["FileVisualPath"];
                                }
                            }
                            finally
                            {
                                if (sdr1 != null)
                                    sdr1.Close();
                            }
                            // Only a template that already had a file has an old folder to remove
                            // before the new upload is saved.
                            if ((!string.IsNullOrEmpty(fileTemplateName)))
                            {
                                string serverPath1 = Server.MapPath(".") + fileTemplateVisualPath.Replace(fileTemplateName, "");
                                if (serverPath1.Length > 40)
                                {
                                    Directory.Delete(serverPath1, true);
                                }
                            }
                            string fileVisualPath = UploadFile(hif, fileName);
                            dc.UpdateStyle(styleID, txtStyleName.Text, txtStyleRemark.Text, fileName, fileVisualPath, ddlUnits.Text,FlowId, StyleType);
                        }
                        else
                        {
                            // 'NoClear' with an empty path is passed when neither clearing nor a
                            // new file was requested.
                            dc.UpdateStyle(styleID, txtStyleName.Text, txtStyleRemark.Text, "NoClear", "", ddlUnits.Text, FlowId, StyleType);
                        }
                    }
                
                }
            }
            finally
            {
                // dc is dropped once saving ends, even if an exception escapes; nothing after this
                // point uses it.
                if ( dc != null  )
                    dc = null;
            }
            // Server.Transfer hands the request to DefineStyle.aspx with the new or edited
            // template's ID.
            Server.Transfer("DefineStyle.aspx?StyleID=" + styleID.ToString()  );
        }
    }
    protected void ddlFlowType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if(ddlFlowType.Text=="-请选择-")
        {
            // Choosing the placeholder type leaves the no-fixed-flow item as the only flow option.
            ddlFlowName.Items.Clear();
            ListItem item = new ListItem("-无固定流程选择-","-无固定流程选择-");
            ddlFlowName.Items.Add(item);
        }
        else
        {
            string type=ddlFlowType.Text;
            // Any other type lists just that type's flows for the unit, without the no-fixed-flow
            // item, so the selected flow's AutoID is what cmdOK_Click saves.
            ddlFlowName.DataSource=dc.GetFlowNameView(units, type);
            ddlFlowName.DataTextField = "Title";
            ddlFlowName.DataValueField = "AutoID";
            ddlFlowName.DataBind();
        }
    }
}
