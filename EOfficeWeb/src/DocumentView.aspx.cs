/*
 * Shows one document read-only: its form fields, attachments, the sign-off history of every step,
 * and the drafter's seals. Page_Load parses StyleID, DocID and StepID from the query string.
 * Bangding then fills the ht table from the style's field descriptions and the document's values,
 * and AddSingnature fills tbView with one block per step. After that the page shows the
 * finished-step panel, labels the flow as free or fixed, and shows or hides the seal images.
 * Button1 appears only for sel=1 and sends the same ids to the signing page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EOffice.EOfficeBLL;
using EOffice.Components;
using System.Data.SqlClient;
using EOffice.AccountsBLL;

public partial class Document_DocumentView : EOffice.Web.BasePage
{
    private int StyleID;
    protected int flowIDAttach;
    ArrayList al = new ArrayList();

    protected string showName;
    private int DocID;
    private int StepID;
    private int userID;
    private Document dc;
    User u;
    private byte[] privateSeal;
    private byte[] publicSeal;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing id becomes 0. A non-numeric value makes int.Parse throw.
        this.StyleID = Request.QueryString["StyleID"] == null ? 0 : int.Parse(Request.QueryString["StyleID"]);
        this.DocID = Request.QueryString["DocID"] == null ? 0 : int.Parse(Request.QueryString["DocID"]);
        this.StepID = Request.QueryString["StepID"] == null ? 0 : int.Parse(Request.QueryString["StepID"]);
        // Get kind
        String kind = Request.QueryString["sel"];
        switch (kind)
        {
            case "1":
                Button1.Visible = true;
                break;

            default:
                Button1.Visible = false;
                break;

        }
        this.GetPartUserMes();
        userID = this.UserID;
        dc = new Document();
        u = new User();
        Bangding(this.DocID);
        AddSingnature();
        this.tabfinished.Visible = false;
        SqlDataReader dr = dc.GetIsDocumentFinished(this.DocID, this.StepID);
        // The panel appears only when the returned row has a non-null Status. Step is zero-based,
        // so a stored Step of 0 is shown as "1".
        if (dr.Read())
        {
            if (!Convert.IsDBNull(dr["Status"]))
            {
                this.tabfinished.Visible = true;
                this.lblName.Text = u.GetRealNameByUserID(Convert.ToInt32(dr["PostilerID"]));
                this.lblDate.Text = Convert.ToString(dr["PostilDate"]);
                this.lblMemo.Text = (string)dr["PostilContent"];
                this.lblStep.Text=Convert.ToString((int)dr["Step"]+1);
            }

        }
        dr.Close();
        this.flowIDAttach = dc.GetFlowIDAttachIDFromDocumentStyleList(this.StyleID);
        // A flowIDAttach of 0 for the style gives the free-flow label, and any other value gives
        // the fixed-flow label.
        if (this.flowIDAttach == 0)
        {
            this.showName = "自由流程";
        
        }
        else
        {
            this.showName = "固定流程";
          
        }
         SqlDataReader drSeal = dc.GetNiGaoSignatureMes(DocID);
            
        try
        {
             if (drSeal.Read())
             {
                 if (!Convert.IsDBNull(drSeal["PrivateSeal"]))
                       privateSeal = (byte[])drSeal["PrivateSeal"];
                 if (!Convert.IsDBNull(drSeal["PublicSeal"]))
                    publicSeal = (byte[])drSeal["PublicSeal"];
             }
            // A seal counts as present only when it has more than one byte. A present seal is not
            // embedded in the page; the image is loaded from DocumentShowSeal.ashx, with Sel=0 for
            // the private seal and Sel=1 for the public one.
            if (privateSeal != null && privateSeal.Length > 1)
             {
                 Image1.ImageUrl = "DocumentShowSeal.ashx?Sel=0&DocID=" + DocID;
             }
             else
             {
                 Image1.Visible = false;
                 lbPrivateSeal.Visible = false;
             }
             if (publicSeal != null && publicSeal.Length > 1)
             {
                 Image2.ImageUrl = "DocumentShowSeal.ashx?Sel=1&DocID=" + DocID;
             }
             else
             {
                 Image2.Visible = false;
                 lbPublic.Visible = false;
             }
             // The whole seal table is hidden only when each seal is either null or exactly one
             // byte long.
             if ((privateSeal == null || privateSeal.Length == 1) && (publicSeal == null || publicSeal.Length == 1))
             {
                 this.tbSignature.Visible = false;
             }
        }
        finally
        {
            drSeal.Close();
        }
      
    }


    /// <summary>
    /// Builds one row per style field. The row has a description cell followed by a read-only
    /// TextBox whose ID is "txt" plus the field name. Field names are also collected in al, which
    /// is cleared first so that repeated calls do not add duplicates.
    /// </summary>
    private void Bangding(int DocID)
    {
        this.al.Clear();
        DataTable dt = null;
        //title
        AddHeadlin();

        HtmlForm aspnetForm = (HtmlForm)this.Page.FindControl("DefineStyle");

        SqlDataReader drStyleDes = this.dc.GetStyleDescription(this.StyleID);

        if (DocID > 0)
        {
            dt = this.dc.GetDocumentInfo(DocID);

        }

        while (drStyleDes.Read())
        {

            TextBox tb = new TextBox();

            tb.ID = "txt" + drStyleDes["Field_Name"].ToString();


            this.al.Add(drStyleDes["Field_Name"].ToString());


            string writerControl = drStyleDes["Field_Name"].ToString();

            // Any MultiLine value other than the text "False" makes the box multi-line and
            // top-aligns its label.
            if (drStyleDes["MultiLine"].ToString() != "False")
            {
                tb.TextMode = TextBoxMode.MultiLine;

            }
            // Height and Width are parsed as integers, so an empty or non-numeric value throws.
            tb.Height = int.Parse(drStyleDes["Height"].ToString());
            tb.Width = int.Parse(drStyleDes["Width"].ToString());
            tb.CssClass = "InputCss";
            tb.ReadOnly = true;
            if (DocID > 0)
            {
                // The value comes from the column named after the field in the first document row.
                // With no row the box shows the not-found text, and with DocID 0 or less it stays
                // empty.
                if (dt.Rows.Count > 0)
                    tb.Text = dt.Rows[0][drStyleDes["Field_Name"].ToString()].ToString();
                else
                    tb.Text = "不存在";

            }
            else
                tb.Text = "";


            TableRow tr = new TableRow();
            TableCell tdRight = new TableCell();
            TableCell tdLeft = new TableCell();

            Literal l = new Literal();
            tdLeft.Controls.Add(tb);
            tdLeft.HorizontalAlign = HorizontalAlign.Left;
            tdLeft.Controls.Add(l);

            // This cell holds the field's label and is added to the row first, so it comes before
            // the input cell despite its name.
            tdRight.Text = drStyleDes["Field_Description"].ToString() + ":";
            if (drStyleDes["MultiLine"].ToString() != "False")
                tdRight.VerticalAlign = VerticalAlign.Top;
            else
                tdRight.VerticalAlign = VerticalAlign.Middle;
            tdRight.HorizontalAlign = HorizontalAlign.Right;
            tr.Cells.Add(tdRight);
            tr.Cells.Add(tdLeft);
            this.ht.Rows.Add(tr);
            tdLeft = null;
            tdRight = null;
            tr = null;

        }
        drStyleDes.Close();
        drStyleDes = null;
        if (DocID > 0)
        {
            AddAttach(DocID);
        }

    }
    /// <summary>
    /// Adds one row per attachment with a link to DownLoad.aspx. The link's destFileName is
    /// FileVisualPath joined directly to FileName, then URL-encoded. The shown name is
    /// HTML-encoded, and the last editor's real name is looked up from FileAuthor.
    /// </summary>
    private void AddAttach(int DocID)
    {
        DataTable dtAtach = new DataTable();

        dtAtach = DbTools.ConvertDataReaderToDataTable(this.dc.GetDocumentAttach(DocID));
        for (int i = 0; i < dtAtach.Rows.Count; i++)
        {
            TableRow tr = new TableRow();
            TableCell tdLeft = new TableCell();
            TableCell tdRight = new TableCell();
            tdLeft.Text = "附件:";
            tdLeft.HorizontalAlign = HorizontalAlign.Right;
            string sourceName = dtAtach.Rows[i]["FileVisualPath"].ToString() + dtAtach.Rows[i]["FileName"].ToString();
            tdRight.Text = "&nbsp;<a href='DownLoad.aspx?destFileName=" + Server.UrlEncode(sourceName) + "'>" + Server.HtmlEncode(dtAtach.Rows[i]["FileName"].ToString()) + "</a>&nbsp;&nbsp;(最后编辑:<font color='red'>" + u.GetRealNameByUserID(Convert.ToInt32(dtAtach.Rows[i]["FileAuthor"])) + "</font>)";
            tdRight.HorizontalAlign = HorizontalAlign.Left;
            tr.Cells.Add(tdLeft);
            tr.Cells.Add(tdRight);
            tr.Height = 22;
            tr.HorizontalAlign = HorizontalAlign.Center;
            this.ht.Rows.Add(tr);

        }
        dtAtach = null;
    }
    /// <summary>
    /// add title
    /// </summary>
    private void AddHeadlin()
    {
        TableRow tr = new TableRow();
        TableCell tcheadline = new TableCell();
        // WriterName comes from the query string and is HTML-encoded before it goes into the
        // title. A missing value leaves the title with nothing after the colon.
        tcheadline.Text = "表 单 详 细 内 容 (拟稿人:" + Server.HtmlEncode(Request.QueryString["WriterName"]) + ")";
        tcheadline.ColumnSpan = 3;
        tcheadline.Height = 28;
        tr.Cells.Add(tcheadline);
        tr.HorizontalAlign = HorizontalAlign.Center;
        tcheadline.Attributes["background"] = "../images/pageImages/treetopbg.jpg";
        this.ht.Rows.Add(tr);
        tcheadline = null;
        tr = null;

    }
    /// <summary>
    /// Builds the sign-off history in tbView. Each step gets a heading row, then one six-cell row
    /// per recipient with sender, receiver, handling date, comment, and the two seal images.
    /// </summary>
    private void AddSingnature()
    {
        TableRow tr = new TableRow();
        TableCell tc = new TableCell();
        tc.Text = "模板的所有批办内容";
        tc.Height = 28;
        tc.Attributes["background"] = "../images/pageImages/treetopbg.jpg";
        tc.ColumnSpan = 6;
        tr.HorizontalAlign = HorizontalAlign.Center;
        tr.Cells.Add(tc);
        this.tbView.Rows.Add(tr);
        tr = null;
        tc = null;
        int number = dc.GetDocumentMaxStep(this.DocID);

        // The loop includes the maximum step. A maximum of 2 gives steps 0, 1 and 2, shown as step
        // 1, 2 and 3.
        for (int i = 0; i <= number; i++)
        {
            TableRow tr1 = new TableRow();
            TableCell tc1 = new TableCell();
            tc1.Text = "第" + (i + 1).ToString() + "步";
            tc1.Height = 28;
            tc1.ColumnSpan = 6;
            tc1.BackColor = System.Drawing.Color.Beige;
            tr1.HorizontalAlign = HorizontalAlign.Center;
            tr1.Cells.Add(tc1);
            this.tbView.Rows.Add(tr1);
            tr1 = null;
            tc1 = null;

            int staffNumber = dc.GetStaffNum(this.DocID, i);
            int postilNumber = dc.GetSingnatureNum(this.DocID, i);

            // Mode 1 returns the step's sign-off records (PostilerID, PostilDate and the seals).
            // Mode 0 returns its send records (SendUserID, ReceiveUserID).
            SqlDataReader dr = dc.GetSingnatureMes(this.DocID, i, 1);
            SqlDataReader drStaff = this.dc.GetSingnatureMes(this.DocID, i, 0);
            DataTable dtPostilMes = DbTools.ConvertDataReaderToDataTable(dr);
            DataTable dtStaffMes = DbTools.ConvertDataReaderToDataTable(drStaff);
            // The loop runs to the staff count, not to the row count of dtStaffMes, so the two are
            // expected to agree.
            for (int j = 0; j < staffNumber; j++)
            {
                TableRow tr3 = new TableRow();
                TableCell tc2 = new TableCell();
                TableCell tc3 = new TableCell();
                TableCell tc4 = new TableCell();
                TableCell tc5 = new TableCell();
                TableCell tc6 = new TableCell();
                TableCell tc7 = new TableCell();
                tc2.Text = "发送人:" + u.GetRealNameByUserID(Convert.ToInt32(dtStaffMes.Rows[j]["SendUserID"]));
                tc2.Height = 28;
                tc2.Width = 100;
                tc3.Text = "接收人:" + u.GetRealNameByUserID(Convert.ToInt32(dtStaffMes.Rows[j]["ReceiveUserID"]));
                tc3.Height = 28;
                tc3.Width = 100;
                // When the step has sign-off records, each receiver is matched to them by
                // comparing PostilerID and ReceiveUserID as strings. A receiver with no match
                // keeps empty date and comment cells. When the step has no records at all, dash
                // placeholders are shown instead.
                if (dtPostilMes.Rows.Count > 0)
                {
                    // Every matching record is applied. Text cells keep the last match, while each
                    // match adds its own seal images.
                    for (int r = 0; r < postilNumber; r++)
                    {
                        if (dtPostilMes.Rows[r]["PostilerID"].ToString() == dtStaffMes.Rows[j]["ReceiveUserID"].ToString())
                        {
                            tc4.Text = "办理日期:" + dtPostilMes.Rows[r]["PostilDate"].ToString() + "(<font color='red'>" + dtPostilMes.Rows[r]["DocExprieStatus"].ToString() + "</font>)";
                            tc4.Height = 28;
                            tc4.Width = 200;
                            tc5.Text = "批办意见:" + Server.HtmlEncode(dtPostilMes.Rows[r]["PostilContent"].ToString());
                            tc5.Height = 28;
                            byte[] pSeal = (byte[])dtPostilMes.Rows[r]["PrivateSeal"];
                            byte[] uSeal = (byte[])dtPostilMes.Rows[r]["PublicSeal"];
                            tc6.Height = 28;
                            tc6.Width = 60;
                            tc6.Text = "";

                            tc7.Height = 28;
                            tc7.Width = 121;
                            tc7.Text = "";
                            // As with the document seals, an image is added only for a seal longer
                            // than one byte. The image loads from DocumentShowSignatureSeal.ashx
                            // by Postil_ID, with Sel=0 for private and Sel=1 for public.
                            if (pSeal.Length > 1)
                            {
                                System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();

                                tc6.Controls.Add(img);
                                img.ImageUrl = "DocumentShowSignatureSeal.ashx?Sel=0&Postil_ID=" + dtPostilMes.Rows[r]["Postil_ID"].ToString();
                            }


                            if (uSeal.Length > 1)
                            {
                                System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();

                                tc7.Controls.Add(img);
                                img.ImageUrl = "DocumentShowSignatureSeal.ashx?Sel=1&Postil_ID=" + dtPostilMes.Rows[r]["Postil_ID"].ToString();
                            }

                        }
                    }

                }
                else
                {
                    tc4.Text = "批办日期:--";
                    tc4.Height = 28;
                    tc4.Width = 180;
                    tc5.Text = "批办意见:--";
                    tc5.Height = 28;

                }
                tr3.HorizontalAlign = HorizontalAlign.Left;
                tr3.Cells.Add(tc2);
                tr3.Cells.Add(tc3);
                tr3.Cells.Add(tc4);
                tr3.Cells.Add(tc5);
                tr3.Cells.Add(tc6);

                tr3.Cells.Add(tc7);
                this.tbView.Rows.Add(tr3);
                tr3 = null;
                tc2 = null;
                tc3 = null;
                tc4 = null;
                tc5 = null;
                tc6 = null;
                tc7 = null;
            }

        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The same document, style and step ids are passed on to the signing page.
        Response.Redirect("DocumentSingnature.aspx?DocID=" + this.DocID + "&StyleId=" + this.StyleID + "&StepID=" + this.StepID);

    }
}
