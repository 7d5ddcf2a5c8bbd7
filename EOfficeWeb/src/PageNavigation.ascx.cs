/*
 * Pages an in-memory DataSet for a host page and draws first, previous, next, last and jump
 * controls. The host sets PageSize and DataSource in its own Page_Load, which ASP.NET runs before
 * this control's Page_Load, and it later calls GetPage for the current slice. Click handlers only
 * move mCurrentPage. Page_PreRender then rebuilds the jump list, enables buttons and saves page,
 * count and size to ViewState for the next postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Controls_PageNavigation : System.Web.UI.UserControl
{
    /// <summary>
    /// Starts as a DataSet with no tables, which Page_Load uses to tell that no data has been given
    /// yet this request.
    /// </summary>
    private DataSet mDataSet;
    private int mPageSize, mPageCount, mCurrentPage, mRecordCount;
    public Controls_PageNavigation():base()
    {
       
        mDataSet = new DataSet();
        SetDefaultValue();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            mCurrentPage = 1;
            
        }
        else
        {
            // Restores the page the user was on; a missing ViewState value converts to 0 and is
            // raised to page 1.
            mCurrentPage = Convert.ToInt32(ViewState["CurrnetPage"]);
            if (mCurrentPage == 0)
            {
                mCurrentPage = 1;
            }
            // A page that gives its rows only after this (in Page_LoadComplete) is paged by the
            // count that the last request stored.
            if (mDataSet != null && mDataSet.Tables.Count == 0)
                mPageCount = Convert.ToInt32(ViewState["PageCount"]);
        }
    }
    private void SetDefaultValue()
    {
        // 16 rows per page unless the host sets PageSize; it must not be zero, since the
        // DataSource setter divides by it.
        mPageSize = 16;
    }
    public int PageSize
    {
        get
        {
            return mPageSize;
        }
        set
        {
            mPageSize = value;
        }
    }
    public int PageCount
    {
        get
        {
            return mPageCount;
        }
        set
        {
            mPageCount = value;
        }
    }
    public int CurrentPage
    {
        get 
        {
            return mCurrentPage;
        }
        set
        {
            mCurrentPage = value;
        }
    }
    public int RecordCount
    {
        get
        {
            return mRecordCount;
        }
    }
    public DataSet DataSource
    {
        get
        {
            return mDataSet;
        }
        set
        {
            mDataSet = value;
            if(mDataSet==null)
            {
                mPageCount=0;
                mRecordCount = 0;
                return;
            }
            // Only the first table is counted, so a non-null DataSet must have one. The page count
            // rounds up: 35 rows at 16 per page gives 35/16 = 2, and since 35 > 2*16 a third page
            // is added.
            mRecordCount = mDataSet.Tables[0].Rows.Count;
            mPageCount = Convert.ToInt32(mRecordCount / mPageSize);
            if (mDataSet.Tables[0].Rows.Count>mPageCount*mPageSize)
            {
                mPageCount++;
            }
        }
    }
    public DataSet GetPage()
    {

        DataSet dsNew=new DataSet();
        DataTable dtNew = new DataTable();
          if(mDataSet!=null)
          {
              dtNew = mDataSet.Tables[0].Clone();
              // Clamps a page beyond the end, for example after the data shrank, and writes the
              // clamped value back so PreRender shows it; with no rows the page becomes 0 and
              // iStart falls back to 0.
              if (mCurrentPage > mPageCount)
              {
                  mCurrentPage = mPageCount;
              }

              int iStart;
              if (mCurrentPage > 0)
                  iStart = (mCurrentPage - 1) * mPageSize;
              else
                  iStart = 0;
              // Copies at most PageSize rows, starting at row (page-1)*PageSize, into a table with
              // the same columns; page 3 of 35 rows at size 16 starts at row 32 and stops after
              // rows 32 to 34.
              for (int i = 1; i <= mPageSize; i++)
              {
                  if (iStart < mRecordCount)
                  {
                      dtNew.ImportRow(mDataSet.Tables[0].Rows[iStart]);
                      iStart++;
                  }
                  else
                      break;
              }
              dsNew.Tables.Add(dtNew);
          }
          else
          {
              dsNew = null;
          }
        return dsNew;
    }
    protected void PageNext_Click(object sender, EventArgs e)
    {
        if(mCurrentPage < mPageCount)
            mCurrentPage++;
    }

    protected void PagePrev_Click(object sender, EventArgs e)
    {
        if(mCurrentPage>1)
            mCurrentPage--;
    }
    protected void PageFirst_Click(object sender, EventArgs e)
    {
        mCurrentPage = 1;
    }
    protected void PageEnd_Click(object sender, EventArgs e)
    {
        mCurrentPage = mPageCount;
    }
    protected void GoPage_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Items are built from page 1 upward in Page_PreRender, so index 0 is page 1.
        mCurrentPage = GoPage.SelectedIndex+1;
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        LabelCurrentPage.Text = mCurrentPage.ToString();
        LabelPageCount.Text = mPageCount.ToString();
        GoPage.Items.Clear();
        for (int i = 1; i <= mPageCount; i++)
        {
            ListItem li = new ListItem();
            li.Text = "第" + i + "页";
            if (mCurrentPage == i)
                li.Selected = true;
            GoPage.Items.Add(li);
        }
        if (mCurrentPage > 1)
        {
            PageFirst.Enabled = true;
            PagePrev.Enabled = true;
        }
        else
        {
            PageFirst.Enabled = false;
            PagePrev.Enabled = false;
        }
        // Next and End are turned off only when the current page equals the page count.
        if (mCurrentPage == mPageCount)
        {
            PageEnd.Enabled = false;
            PageNext.Enabled = false;
        }
        else
        {
            PageNext.Enabled = true;
            PageEnd.Enabled = true;
        }
        ViewState["CurrnetPage"] = mCurrentPage;
        ViewState["PageCount"] = mPageCount;
        ViewState["PageSize"] = mPageSize;
    }
}
