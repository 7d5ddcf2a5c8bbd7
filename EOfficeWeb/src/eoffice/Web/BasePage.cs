/*
 * Base class for the office pages. It sends unauthenticated requests to the login page, logs
 * unhandled page errors with the request URL, and loads the current user's ID, real name, unit and
 * department on demand. Derived pages must call GetPartUserMes before reading those properties or
 * using the manager checks, which rely on the user object and login name it sets.
 */
using System;
using System.Web.UI;
using EOffice.AccountsBLL;
using EOffice.Components;

namespace EOffice.Web
{
    /// <summary>
    /// 页面基类：身份验证、错误日志及当前用户信息
    /// </summary>
    public class BasePage : Page
    {
        private EOffice.Common.Error ex;
        private string nickName;//登录名
        private int userID;//当前登录人ID
        private string realName;//真实姓名
        private string units;//单位
        private string dept;//部门
        private User userBll;

        public BasePage()
        {
        }

        // No indent string: the host's writer would indent a multi-line box's text after its line break.
        protected override HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw)
        {
            return new HtmlTextWriter(tw, string.Empty);
        }

        /// <summary>
        /// Handlers are attached here so each derived page gets the login check and error logging
        /// without wiring them itself.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Load += new EventHandler(BasePage_Load);
            this.Error += new EventHandler(BasePage_Error);
        }

        #region 错误处理
        protected void BasePage_Error(object sender, EventArgs e)
        {
            // The error is only logged, not cleared, so normal error handling still follows.
            Exception lastError = Server.GetLastError();
            string mes = "错误页面发生在：" + Request.Url.ToString() + " ====== " + lastError.ToString();
            ExLog(mes);
        }

        protected void ExLog(string mes)
        {
            ex = new EOffice.Common.Error();
            ex.Log(mes);
        }
        #endregion

        #region 身份验证
        private void BasePage_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the rest of the request
            // does not run for anonymous users.
            if (!Context.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Login.aspx");
            }
        }
        #endregion

        #region 获取当前用户信息
        /// <summary>
        /// Until this runs, UserID is 0 and the string properties are null.
        /// </summary>
        protected virtual void GetPartUserMes()
        {
            userBll = new User();
            nickName = Context.User.Identity.Name.ToString();
            userBll.GetPartUserMes(nickName);
            userID = userBll.UserID;
            realName = userBll.RealName;
            units = userBll.Units;
            dept = userBll.Dept;
        }
        #endregion

        #region 管理员判断
        protected virtual bool IsSuperManager()
        {
            // A fixed string is encrypted and passed with the login name. A positive result from
            // the user layer means the check passed.
            byte[] pwd = Utility.EncryptPassword("SUPER_MANAGER_PASSWORD_PLACEHOLDER");
            if (userBll.IsSuperManager(nickName, pwd) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected virtual bool IsDeptManager()
        {
            byte[] pwd = Utility.EncryptPassword("DEPT_MANAGER_PASSWORD_PLACEHOLDER");
            if (userBll.IsDeptManager(nickName, pwd) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// The setters let a page replace the loaded values for the rest of the request.
        /// </summary>
        protected int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        protected string RealName
        {
            get { return realName; }
            set { realName = value; }
        }

        protected string Units
        {
            get { return units; }
            set { units = value; }
        }

        protected string Dept
        {
            get { return dept; }
            set { dept = value; }
        }
        #endregion
    }
}
