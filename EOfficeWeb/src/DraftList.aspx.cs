/*
 * Shows the current user's drafts sixteen per page and lets the user open or delete one. Page_Load
 * gives the pager the full draft list on every request. Page_LoadComplete then binds the current
 * page to the grid, keyed by Doc_ID and StyleID, so the row commands can read those keys by row
 * index. Deleting removes the draft's attachment folder and attachment record before the draft
 * itself, then reruns this page to rebuild the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using EOffice.Web;
using EOffice.EOfficeBLL;
using EOffice.AccountsBLL;
using EOffice.Common;

public partial class Document_DraftList : BasePage, IRequiresSessionState
{
    private int userID;
    private Document dc;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetPartUserMes();
        userID = UserID;
        dc = new Document();
        pn.PageSize = 16;
        pn.DataSource = dc.GetDraftList(userID);
    }
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        gvDraftList.DataKeyNames = new string[2] { "Doc_ID", "StyleID" };
        gvDraftList.DataSource = pn.GetPage();
        gvDraftList.DataBind();
    }
    protected void leDe_Command(object sender, CommandEventArgs e)
    {
        // CommandArgument is used as an index into the grid's DataKeys, so it must match a row of
        // the bound page.
        int index = Convert.ToInt32(e.CommandArgument);
        int DocID = Convert.ToInt32(gvDraftList.DataKeys[index]["Doc_ID"]);
        this.DelAttachFile(DocID);
        dc.DeleteDraft(userID, DocID);
        Server.Transfer("DraftList.aspx");
    }
    /// <summary>
    /// 查看草稿详细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbView_Command(object sender, CommandEventArgs e)
    {

        int index = Convert.ToInt32(e.CommandArgument);
        string DocID = Convert.ToString(gvDraftList.DataKeys[index]["Doc_ID"]);
        string StyleID = Convert.ToString(gvDraftList.DataKeys[index]["StyleID"]);
        Server.Transfer("DraftDocument.aspx?DocId=" + DocID + "&StyleID=" + StyleID);
    }
    private void DelAttachFile(int DocID)
    {
        String destDir = dc.GetAttachFileVisualPath(DocID);
        // Only a stored path longer than 23 characters leads to any file or attachment-record
        // deletion.
        if (destDir.Length > 23)
        {
            // The stored path is appended to the physical folder of the current page.
            destDir = Server.MapPath(@".") + destDir;
            try
            {
                if (Directory.Exists(destDir))
                {
                    Directory.Delete(destDir, true);
                }
                // The record is deleted only when the directory step does not throw. Any exception
                // is swallowed, so the draft itself is still deleted by the caller.
                dc.DeleteAttach(DocID);
            }
            catch
            {
            }
        }

    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
