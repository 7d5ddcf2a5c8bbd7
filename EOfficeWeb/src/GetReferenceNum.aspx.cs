/*
 * Builds one comma-separated line of counters for the signed-in user and writes it as the entire
 * response body, with no page markup after it. Page_Load first loads the inherited user values and
 * refreshes this user's online entry. It then asks the document, flow, mail, vote and message
 * objects for DataSets and counts their rows. The fields are rebuilt on every request, and isClose
 * is always "no" when it is appended.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using EOffice.Common;
using EOffice.Components;
using EOffice.EOfficeBLL;
using EOffice.Web;


public class GetReferenceNum : BasePage
{
    protected HtmlForm form1;
    private string usersNum;
    int userID;
    string realName,units;
    private EOfficer ie = null;
    private EOffice.AccountsBLL.User u;
    private Wa wa;
    private Document dc;
    private Email em;
    private DocumentFlow df;
    /// <summary>
    /// Never reassigned, so the last field of the output is always "no".
    /// </summary>
    string isClose = "no";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before UserID, RealName and Units are copied into fields.
        GetPartUserMes();
        userID = UserID;
        realName = RealName;
        units = Units;
        ie = new EOfficer();
        u = new EOffice.AccountsBLL.User();
        wa = new Wa();
        dc = new Document();
        em = new Email();
        df = new DocumentFlow();
        // Updates this user's online entry before any online users are counted.
        ie.ModifyOnlineUsers(userID);
        // Super managers count every row that GetOnlineUserMes returns; other users get the row
        // count of the overload that takes their ID.
        if (IsSuperManager())
        {
            usersNum = ie.GetOnlineUserMes().Tables[0].Rows.Count.ToString();
        }
        else
        {
            usersNum = ie.GetOnlineUserMes(userID).Tables[0].Rows.Count.ToString();
        }

        DataSet holidayDs = wa.GetHolidayDetails(userID, "2");//请假
        DataSet dirUi = dc.GetMyDocumentFromOthers(userID, 0);//公文
        // Documents from others and holiday rows are summed into one figure; for example, 3
        // documents and 2 holiday rows give "5".
        string gw = Convert.ToString(dirUi.Tables[0].Rows.Count + holidayDs.Tables[0].Rows.Count);
        DataSet transferDS = df.GetReceiveFile(userID, '0', '1');
        string zb = transferDS.Tables[0].Rows.Count.ToString();
        // Same call as above except for the third argument, so these rows are counted separately.
        DataSet transferCirculationDS = df.GetReceiveFile(userID, '0', '3');
        string chuanYue = transferCirculationDS.Tables[0].Rows.Count.ToString();
        string email = em.GetEmailCount(userID, 0, "1").ToString();

        string umsg = gw + "," + zb + "," + chuanYue + "," + email + "," + usersNum;
        EOffice.EOfficeBLL.Vote v = new EOffice.EOfficeBLL.Vote();
        string voteids = v.strVID(userID.ToString());
        // A null result is replaced by "0"; any other result loses its last character, so "4,7,"
        // becomes "4,7".
        if (voteids == null)
        {
            voteids = "0";
        }
        else
        {
            voteids = voteids.Substring(0, voteids.Length - 1);
        }
        DataSet dataset = v.SelectAllVote1(DateTime.Now, voteids, userID.ToString());
        string votenum = dataset.Tables[0].Rows.Count.ToString();

        //短信
        DataSet Msg = ie.GetMsg(userID);
        int Msgnum = Msg.Tables[0].Rows.Count;
        if (Msgnum > 0)
        {
            // Eight fields in a fixed order; for example "5,1,0,3,12,2,1,no", where the seventh
            // field is 1 because at least one message row exists.
            umsg = gw + "," + zb + "," + chuanYue + "," + email + "," + usersNum + "," + votenum + ",1," + isClose;
        }
        else
        {
            umsg = gw + "," + zb + "," + chuanYue + "," + email + "," + usersNum + "," + votenum + ",0," + isClose;
        }
        Response.Write(umsg);
        // Ends the response so that only the counter line reaches the client.
        Response.End();
    }
}
