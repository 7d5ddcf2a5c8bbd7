/*
 * Shows the four advice stages of one document-flow record. Setting RecordID loads the record
 * through DocumentFlow.ResultLoadFromID and copies each stage's advice text, name and date into
 * that stage's text box and two labels.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Controls_Advice : System.Web.UI.UserControl
{
    string recordID;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public string RecordID
    {
        set
        {
            recordID = value;
            // A null or empty ID only stores the value and leaves every control as it was, so the
            // page keeps whatever the markup or view state already holds.
            if (!string.IsNullOrEmpty(recordID))
            {
                EOffice.EOfficeBLL.DocumentFlow df = new EOffice.EOfficeBLL.DocumentFlow();
                df.ResultLoadFromID(recordID);
                tbBgs.Text = df.OfficeAdvice;
                lbBgs.Text = df.OfficeName;
                lbBgsDate.Text = df.OfficeDate;

                tbLd.Text = df.LeaderAdvice;
                lbLd.Text = df.LeaderName;
                lbLdDate.Text = df.LeaderDate;

                tbDw.Text = df.DepAdvice;
                lbDw.Text = df.DepName;
                lbDwDate.Text = df.DepDate;

                tbJg.Text = df.ResultAdvice;
                lbJg.Text = df.ResultName;
                lbJgDate.Text = df.ResultDate;

            }
        }
    }
}
