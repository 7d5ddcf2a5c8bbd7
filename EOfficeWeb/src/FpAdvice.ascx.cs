/*
 * Shows the main fields of one document-flow record: setting RecordID loads it with
 * DocumentFlow.LoadFromID and copies eight of its fields, FaWenZiHao through FuJian, into the
 * matching text boxes.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Controls_FpAdvice : System.Web.UI.UserControl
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
            // Nothing is loaded for a null or empty ID, and the text boxes keep their prior
            // content.
            if (!string.IsNullOrEmpty(recordID))
            {
                EOffice.EOfficeBLL.DocumentFlow df = new EOffice.EOfficeBLL.DocumentFlow();
                df.LoadFromID(recordID);
                tbFaWenZiHao.Text = df.FaWenZiHao;
                tbSubject.Text = df.Subject;
                tbZhuTiCi.Text = df.ZhuTiCi;
                tbZsDanWei.Text = df.ZsDanWei;
                tbCsDanWei.Text = df.CsDanWei;
                tbYsFs.Text = df.YsFs;
                tbZhenWen.Text = df.ZhenWen;
                tbFuJian.Text = df.FuJian;
            }
        }
    }
}
