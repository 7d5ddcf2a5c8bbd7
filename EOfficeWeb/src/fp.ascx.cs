/*
 * Shows one document-flow record in full. Setting RecordID loads it with DocumentFlow.LoadFromID
 * and copies into text boxes its header fields, four stage groups (QianFa, ShenHe, HeGao, JiaoDui)
 * each with name, date and content, the unit and copy fields, the body, the attachments and
 * FileMiJi.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Controls_fp : System.Web.UI.UserControl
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
            // A null or empty ID loads nothing and leaves every text box unchanged; RecordID has
            // no getter, so the control only pushes values out.
            if (!string.IsNullOrEmpty(recordID))
            {
                EOffice.EOfficeBLL.DocumentFlow df = new EOffice.EOfficeBLL.DocumentFlow();
                df.LoadFromID(recordID);
                tbAuthor.Text = df.Author;
                tbDeptName.Text = df.DeptName;
                tbFaWenZiHao.Text = df.FaWenZiHao;
                tbSubject.Text = df.Subject;
                tbFileDate.Text = df.FileDate;
                tbZhuTiCi.Text = df.ZhuTiCi;

                tbQianFaName.Text = df.QianFaName;
                tbQianFaDate.Text = df.QianFaDate;
                tbQianFaContent.Text = df.QianFaContent;

                tbShenHeName.Text = df.ShenHeName;
                tbShenHeDate.Text = df.ShenHeDate;
                tbShenHeContent.Text = df.ShenHeContent;

                tbHeGaoName.Text = df.HeGaoName;
                tbHeGaoDate.Text = df.HeGaoDate;
                tbHeGaoContent.Text = df.HeGaoContent;

                tbJiaoDuiName.Text = df.JiaoDuiName;
                tbJiaoDuiDate.Text = df.JiaoDuiDate;
                tbJiaoDuiContent.Text = df.JiaoDuiContent;

                tbZsDanWei.Text = df.ZsDanWei;
                tbCsDanWei.Text = df.CsDanWei;
                tbYsFs.Text = df.YsFs;
                tbZhenWen.Text = df.ZhenWen;
                tbFuJian.Text = df.FuJian;
                // FileMiJi feeds a box named tbFileMJ, the only pair here whose names differ.
                tbFileMJ.Text = df.FileMiJi;
            }
        }
    }
}
