/*
 * Holds one employee archive record in memory and moves it to and from the database through an
 * EOfficeDAL Archives object built from the SQLConnString app setting. Callers either fill the
 * fields through properties and then call Create or ArchivesUpdate, which pass every field in one
 * fixed order, or use the int constructor, which loads a stored row by user ID into the fields for
 * reading. GetUserMes and GetImageMes keep no state and only forward their arguments. Each data
 * method builds its own DAL object, so no DAL instance or connection is shared between calls.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using EOffice.Common;
using EOffice.IEOfficeDAL;
using EOffice.EOfficeDAL;

namespace EOffice.EOfficeBLL
{
	/// <summary>
	/// 个人档案，2007-01-16
	/// </summary>
	public sealed class Archives : BizObject
	{
		ModuleSettings						  ms;
		IArchives                             ia;
        //数据库连接字符串
        private string                        ConnStr;

        //基本信息
        private string                        number;  //员工编号
        private string                        nationality;//国籍
        private string                        iDCard;       //身份证号码
        private string                        nativePlace;  //籍贯
        private string                        statusOfMarry;//婚姻状况
        private string                        educationalLevel;//学历层次
        private string                        speciality;    //专业特长
        private string                        graduatedWhere;//毕业院校
        private string                        inDeptDate;    //入职时间
        private string                        dept;          //所在部门
        private string                        duty;           //职务
        private string                        statusOfPolitics;//政治面貌
        private string                        addressOfHome;   //家庭住址
        private string                        phoneOfHome;     //家庭电话
        private string                        email;           //邮件地址
        /// <summary>
        /// Holds the raw byte array read from the Photo column or assigned through Photo; the
        /// reference is stored, not copied.
        /// </summary>
        private byte[]                        photo;           //员工照片
        private string                        statusOfEducational;
        private string                        experiencOfWork;//工作经历
        private string                        relationOfSociety;
        private string                        recordOfEncouragement;
        private string                        statusOfDuty;   //在职状态
        private string                        recordOftrain;  //培训档案
        private string                        cMemo;          //备注
        /// <summary>
        /// Passed to Create and ArchivesUpdate as their last argument but not read by LoadFromID,
        /// so after loading it stays null until IsSelImage is set.
        /// </summary>
        private string                        isSelImage;

        /// <summary>
        /// Lookup key for LoadFromID, and passed to Create and ArchivesUpdate right after cMemo.
        /// </summary>
        private int                           userID;//人员序号
        /// <summary>
        /// Set from the result of Create, which also returns the same value to the caller.
        /// </summary>
        private int						      archivesID;

        ////////////////////////////////////////////////////////////
        //构造函数
        public Archives()
        {
            // ConnStr comes from the SQLConnString app setting, null if that key is missing, and
            // every DAL object below is built from it; an instance made this way holds no record
            // until its properties are set.
            ConnStr = System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];
        }

        
        //产生异常错误
        public void SetError(string ex)
        {
            // Logs the given text through a new Error instance, appending the literal
            // four-character text /n/r after it.
            Error error = new Error();
            error.Log(ex.ToString() + "/n/r");
        }

        /*-------------------------------------------------------------------
        //基本查询
        --------------------------------------------------------------------*/
        public DataSet GetUserMes(string units, string dept, string selType)
        {
            // Forwards the unit, department and selection-type filters unchanged; how selType is
            // read is decided in the DAL.
            IArchives ia = new EOffice.EOfficeDAL.Archives(ConnStr);
            return ia.GetUserMes(units, dept, selType);
        }

        //根据用户ID获取用户照片
        public SqlDataReader GetImageMes(int userID)
        {
            // The reader is returned still open, so the caller must read and close it; unlike
            // DocumentFlow.FileIsRegister, nothing here closes it.
            IArchives ia = new EOffice.EOfficeDAL.Archives(ConnStr);
            return ia.GetImageMes(userID);
        }

        /*-------------------------------------------------------------------
        //添加数据调用的函数
        --------------------------------------------------------------------*/
        // 添加用户档案
        public int Create()
        {
            // Every field must already be set through the properties; unset string fields reach
            // the DAL as null and an unset userID as 0.
            IArchives ia = new EOffice.EOfficeDAL.Archives(ConnStr);
            // The argument order must match the DAL Create signature exactly: nearly all arguments
            // are strings, so a swapped pair would still compile and store values in the wrong
            // columns.
            archivesID = ia.Create(number, nationality, iDCard, nativePlace, statusOfMarry, educationalLevel, speciality, graduatedWhere, inDeptDate, dept, duty, statusOfPolitics, addressOfHome, phoneOfHome, email, photo, statusOfEducational, experiencOfWork, relationOfSociety, recordOfEncouragement, statusOfDuty, recordOftrain, cMemo, userID, isSelImage);
            return archivesID;
        }

        /*-------------------------------------------------------------------
        //更新数据调用的函数
        --------------------------------------------------------------------*/
        // 修改用户档案
        public int ArchivesUpdate()
        {
            // Sends the same field list, in the same order, as Create, so a field added to one
            // call has to be added to the other to keep inserts and updates in step.
            IArchives ia = new EOffice.EOfficeDAL.Archives(ConnStr);
            // Returns the DAL's int result directly without storing it.
            return ia.Update(number, nationality, iDCard, nativePlace, statusOfMarry, educationalLevel, speciality, graduatedWhere, inDeptDate, dept, duty, statusOfPolitics, addressOfHome, phoneOfHome, email, photo, statusOfEducational, experiencOfWork, relationOfSociety, recordOfEncouragement, statusOfDuty, recordOftrain, cMemo, userID, isSelImage);
        }
 
        /*-------------------------------------------------------------------
        //构造函数
        --------------------------------------------------------------------*/
        public Archives(int existingUserID)
        {
            // The user ID must be in place before LoadFromID, which uses it as the lookup key.
            userID = existingUserID;
            // This constructor does not chain to the parameterless one, so ConnStr is still unset
            // here; LoadFromID assigns it itself before creating the DAL.
            LoadFromID();
        }

        /*-------------------------------------------------------------------
        //从数据库加载属性
        --------------------------------------------------------------------*/
        private void LoadFromID()
        {
            ConnStr = System.Configuration.ConfigurationManager.AppSettings["SQLConnString"];

            IArchives ia = new EOffice.EOfficeDAL.Archives(ConnStr);
            // The returned row is not checked; every column lookup below assumes the DAL returned
            // a row that has all these column names.
            DataRow dr = ia.Retrieve(userID);

            //评估是否为空，并转化为字符类型
            if (!Convert.IsDBNull(dr["Number"])) this.number = (string) dr["Number"];
            // Each column is copied only when it is not DBNull, so a null column leaves the field
            // at its default of null; the direct casts require string-typed columns and throw
            // InvalidCastException otherwise.
            if (!Convert.IsDBNull(dr["Nationality"])) this.nationality = (string) dr["Nationality"];
            if (!Convert.IsDBNull(dr["IDCard"])) this.iDCard = (string) dr["IDCard"];
            if (!Convert.IsDBNull(dr["NativePlace"])) this.nativePlace = (string) dr["NativePlace"];
            if (!Convert.IsDBNull(dr["StatusOfMarry"])) this.statusOfMarry = (string)dr["StatusOfMarry"];
            if (!Convert.IsDBNull(dr["EducationalLevel"])) this.educationalLevel = (string) dr["EducationalLevel"];
            if (!Convert.IsDBNull(dr["Speciality"])) this.speciality = (string) dr["Speciality"];
            if (!Convert.IsDBNull(dr["GraduatedWhere"])) this.graduatedWhere = (string) dr["GraduatedWhere"];
            // InDeptDate is cast straight to string, unlike the Convert.ToString used for dates in
            // DocumentFlow, so this column must already hold text.
            if (!Convert.IsDBNull(dr["InDeptDate"])) this.inDeptDate = (string)dr["InDeptDate"];
            if (!Convert.IsDBNull(dr["Dept"])) this.dept = (string) dr["Dept"];
            if (!Convert.IsDBNull(dr["Duty"])) this.duty = (string) dr["Duty"];
            if (!Convert.IsDBNull(dr["StatusOfPolitics"])) this.statusOfPolitics = (string) dr["StatusOfPolitics"];
            if (!Convert.IsDBNull(dr["AddressOfHome"])) this.addressOfHome = (string) dr["AddressOfHome"];
            if (!Convert.IsDBNull(dr["PhoneOfHome"])) this.phoneOfHome = (string) dr["PhoneOfHome"];
            if (!Convert.IsDBNull(dr["Email"])) this.email = (string) dr["Email"];
            // The Photo column must hold binary data for the byte[] cast; a null photo leaves the
            // field null.
            if (!Convert.IsDBNull(dr["Photo"])) this.photo = (byte []) dr["Photo"];
            if (!Convert.IsDBNull(dr["StatusOfEducational"])) this.statusOfEducational = (string)dr["StatusOfEducational"];
            if (!Convert.IsDBNull(dr["ExperiencOfWork"])) this.experiencOfWork = (string)dr["ExperiencOfWork"];
            if (!Convert.IsDBNull(dr["RelationOfSociety"])) this.relationOfSociety = (string)dr["RelationOfSociety"];
            if (!Convert.IsDBNull(dr["RecordOfEncouragement"])) this.recordOfEncouragement = (string)dr["RecordOfEncouragement"];
            if (!Convert.IsDBNull(dr["StatusOfDuty"])) this.statusOfDuty = (string)dr["StatusOfDuty"];
            if (!Convert.IsDBNull(dr["RecordOftrain"])) this.recordOftrain = (string)dr["RecordOftrain"];
            if (!Convert.IsDBNull(dr["cMemo"])) this.cMemo = (string)dr["cMemo"];
            
        }

        /*-------------------------------------------------------------------
        //属性
        --------------------------------------------------------------------*/
        public int UserID
        {
            // Setting this before Create or ArchivesUpdate decides which user the archive is tied
            // to; the int constructor sets it for loaded records.
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        public string Number 
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        public string Nationality 
        {
            get
            {
                return nationality;
            }
            set
            {
                nationality = value;
            }
        }

        public string IDCard
        {
            get
            {
                return iDCard;
            }
            set
            {
                iDCard = value;
            }
        }

        public string NativePlace
        {
            get
            {
                return nativePlace;
            }
            set
            {
                nativePlace = value;
            }
        }

        public string StatusOfMarry
        {
            get
            {
                return statusOfMarry;
            }
            set
            {
                statusOfMarry = value;
            }
        }

        public string EducationalLevel
        {
            get
            {
                return educationalLevel;
            }
            set
            {
                educationalLevel = value;
            }
        }

        public string Speciality
        {
            get
            {
                return speciality;
            }
            set
            {
                speciality = value;
            }
        }

        public string GraduatedWhere
        {
            get
            {
                return graduatedWhere;
            }
            set
            {
                graduatedWhere = value;
            }
        }

        /// <summary>
        /// Plain text in both directions; no date parsing or format check happens in this class.
        /// </summary>
        public string InDeptDate
        {
            get
            {
                return inDeptDate;
            }
            set
            {
                inDeptDate = value;
            }
        }

        public string Dept
        {
            get
            {
                return dept;
            }
            set
            {
                dept = value;
            }
        }

        public string Duty
        {
            get
            {
                return duty;
            }
            set
            {
                duty = value;
            }
        }

        public string StatusOfPolitics
        {
            get
            {
                return statusOfPolitics;
            }
            set
            {
                statusOfPolitics = value;
            }
        }

        public string AddressOfHome
        {
            get
            {
                return addressOfHome;
            }
            set
            {
                addressOfHome = value;
            }
        }

        public string PhoneOfHome
        {
            get
            {
                return phoneOfHome;
            }
            set
            {
                phoneOfHome = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        /// <summary>
        /// Stores and returns the same array reference, so changes made to the array after
        /// assignment are seen by the next Create or ArchivesUpdate.
        /// </summary>
        public byte[] Photo
        {
            get
            {
                return photo;
            }
            set
            {
                photo = value;
            }
        }

        public string StatusOfEducational
        {
            get
            {
                return statusOfEducational;
            }
            set
            {
                statusOfEducational = value;
            }
        }

        public string ExperiencOfWork
        {
            get
            {
                return experiencOfWork;
            }
            set
            {
                experiencOfWork = value;
            }
        }

        public string RelationOfSociety
        {
            get
            {
                return relationOfSociety;
            }
            set
            {
                relationOfSociety = value;
            }
        }

        public string RecordOfEncouragement
        {
            get
            {
                return recordOfEncouragement;
            }
            set
            {
                recordOfEncouragement = value;
            }
        }

        public string StatusOfDuty
        {
            get
            {
                return statusOfDuty;
            }
            set
            {
                statusOfDuty = value;
            }
        }

        public string RecordOftrain
        {
            get
            {
                return recordOftrain;
            }
            set
            {
                recordOftrain = value;
            }
        }

        public string CMemo
        {
            get
            {
                return cMemo;
            }
            set
            {
                cMemo = value;
            }
        }

        /// <summary>
        /// Has no column in LoadFromID, so for a loaded record it must be set explicitly before
        /// Create or ArchivesUpdate.
        /// </summary>
        public string IsSelImage
        {
            get
            {
                return isSelImage;
            }
            set
            {
                isSelImage = value;
            }
        }

    }
}
