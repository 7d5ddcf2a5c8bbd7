/*
 * Runs a throttled sweep at the start of requests: a static lock and next-run time let at most one
 * request per minute through. That request logs each expired online user and removes the user's
 * online entry only when the log insert returns a positive count.
 */
using System;
using System.Data;
using System.Web;
using EOffice.Common;
using EOffice.EOfficeBLL;

public class Global : HttpApplication
{
    private static readonly object sweepLock = new object();
    private static DateTime nextSweep = DateTime.MinValue;

    // 强制下线：每分钟至多一次，在请求开始时把超过30分钟未活动的在线用户记日志并移出在线表
    protected void Application_BeginRequest(object sender, EventArgs e)
    {
        lock (sweepLock)
        {
            if (DateTime.Now < nextSweep)
            {
                return;
            }
            // Set before the sweep runs, so concurrent requests skip it and a slow or failing
            // sweep still waits a full minute.
            nextSweep = DateTime.Now.AddMinutes(1);
        }
        try
        {
            EOfficer er = new EOfficer();
            foreach (DataRow dr in er.GetExpireUser().Tables[0].Rows)
            {
                int userID = Convert.ToInt32(dr["UserID"]);
                EOffice.AccountsBLL.User u = new EOffice.AccountsBLL.User();
                u.GetAllUserMes(userID);
                string leaveTime = Convert.ToDateTime(dr["ActiveTime"]).ToString("yyyy-MM-dd HH:mm:ss");
                if (er.InsertLogSuddenness(userID, u.RealName, u.Units, "强制下线", leaveTime, "") > 0)
                {
                    er.DelLogByUserID(userID);
                }
            }
        }
        catch (Exception ex)
        {
            // The error is logged and swallowed, so the triggering request carries on.
            new Error().Log("强制下线：" + ex.ToString());
        }
    }
}
