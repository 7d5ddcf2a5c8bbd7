/*
 * Reads and writes personal archive records through the DbObject base class. Each method builds a
 * SqlParameter array, fills the values by array index and hands it to a base helper that runs
 * either a stored procedure or an inline SELECT. GetUserMes, Create, Update and GetImageMes catch
 * SqlException, pass its text to SetError and fall back to a null or zero result, so callers learn
 * of failure only from that default. Retrieve has no such catch. Create returns the new archive's
 * ID through an output parameter, while Update returns a row count.
 */
using System;
using EOffice.IEOfficeDAL;
using EOffice.DBUtility;
using System.Data.SqlClient;
using System.Data;
using EOffice.Common;

namespace EOffice.EOfficeDAL
{
    /// <summary>
    /// 档案管理模块
    /// </summary>
    public class Archives : DbObject, EOffice.IEOfficeDAL.IArchives
    {
        /// <summary>
        /// 创建构造函数
        /// </summary>
        /// <param name="newConnectionString">自定义新连接</param>
        public Archives(string newConnectionString)
            : base(newConnectionString)
        { 
        
        }
        /// <summary>
        /// 错误日志记录
        /// </summary> 
        /// <param name="ex">错误信息</param>
        public void SetError(string ex)
        {
            // A new Error object is made on every call. Since ex is already a string, ToString
            // returns the same text, to which a fixed suffix is appended before logging.
            Error err = new Error();
            err.Log(ex.ToString() + "/n/r");
        }
        /// <summary>
        /// 得到用户信息
        /// </summary>
        /// <param name="units">工作单位</param>
        /// <param name="dept">所属部门</param>
        /// <param name="selType">导出类型</param>
        /// <returns>数据集</returns>
        public DataSet GetUserMes(string units, string dept, string selType)
        {
            // The DataSet stays null if the procedure throws a SqlException, so callers must check
            // for null. Exceptions of any other type are not caught and reach the caller.
            DataSet data = null;
            // The parameters are sized 50, 30 and 10 characters, matching the order in which the
            // values are assigned by index below.
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@Units",SqlDbType.VarChar,50),
                new SqlParameter("@Dept",SqlDbType.VarChar,30),
                new SqlParameter("@SelType",SqlDbType.VarChar,10)
            };
            // Values are set by position, so reordering the array above without changing these
            // indices would send each value to the wrong procedure parameter.
            para[0].Value = units;
            para[1].Value = dept;
            para[2].Value = selType;

            try
            {
                // "Accounts_Users" is the table name handed to the helper for the result, so
                // callers look the rows up under that name.
                data = RunProcedureReturnDs("sp_Archives_GetArchivesUserMesSearch", para, "Accounts_Users");
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return data;
        }

        /// <summary>
        /// 创建个人档案
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="nationality">国籍</param>
        /// <param name="iDCard">身份证</param>
        /// <param name="nativePlace">籍贯</param>
        /// <param name="statusOfMarry">婚姻状况</param>
        /// <param name="educationalLevel">学历</param>
        /// <param name="speciality">专业</param>
        /// <param name="graduatedWhere">毕业院校</param>
        /// <param name="inDeptDate">入本单位日期</param>
        /// <param name="dept">所在部门</param>
        /// <param name="duty">现任职务</param>
        /// <param name="statusOfPolitics">政治面貌</param>
        /// <param name="addressOfHome">家庭地址</param>
        /// <param name="phoneOfHome">家庭电话</param>
        /// <param name="email">电子邮件</param>
        /// <param name="photo">照片</param>
        /// <param name="statusOfEducational">学习培训情况</param>
        /// <param name="experiencOfWork">工作经历</param>
        /// <param name="relationOfSociety">社会关系</param>
        /// <param name="recordOfEncouragement">奖惩情况</param>
        /// <param name="statusOfDuty">现任职务情况</param>
        /// <param name="userID">用户主键ID</param>
        /// <returns>档案主键ID</returns>
        public int Create(string number, string nationality, string iDCard,
            string nativePlace, string statusOfMarry, string educationalLevel,
            string speciality, string graduatedWhere, string inDeptDate,
            string dept, string duty, string statusOfPolitics, string addressOfHome,
            string phoneOfHome, string email, byte[] photo, string statusOfEducational,
            string experiencOfWork, string relationOfSociety, string recordOfEncouragement,
            string statusOfDuty, string recordOftrain, string cMemo, int userID,string isSelImage)
        {
            // The out argument is required by the helper, but the count it receives is never read,
            // because the result comes from the @ArchivesID output parameter instead.
            int affected;
            // There are 26 parameters. @ArchivesID sits at index 23, between @cMemo and @UserID,
            // and is the only one with no input value. Inserting or removing an entry shifts every
            // later index, including the output read in the return statement.
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@Number",SqlDbType.VarChar,50),
                new SqlParameter("@Nationality",SqlDbType.VarChar,50),
                new SqlParameter("@IDCard",SqlDbType.VarChar,50),
                new SqlParameter("@NativePlace",SqlDbType.VarChar,50),
                new SqlParameter("@StatusOfMarry",SqlDbType.Char,50),
                new SqlParameter("@EducationalLevel",SqlDbType.VarChar,50),
                new SqlParameter("@Speciality",SqlDbType.VarChar,50),
                new SqlParameter("@GraduatedWhere",SqlDbType.VarChar,50),
                new SqlParameter("@InDeptDate",SqlDbType.VarChar,50),
                new SqlParameter("@Dept",SqlDbType.VarChar,50),
                new SqlParameter("@Duty",SqlDbType.VarChar,50),
                new SqlParameter("@StatusOfPolitics",SqlDbType.VarChar,50),
                new SqlParameter("@AddressOfHome",SqlDbType.VarChar,50),
                new SqlParameter("@PhoneOfHome",SqlDbType.VarChar,50),
                new SqlParameter("@Email",SqlDbType.VarChar,50),
                new SqlParameter("@Photo",SqlDbType.Image),
                new SqlParameter("@StatusOfEducational",SqlDbType.Text),
                new SqlParameter("@ExperiencOfWork",SqlDbType.Text),
                new SqlParameter("@RelationOfSociety",SqlDbType.Text),
                new SqlParameter("@recordOfEncouragement",SqlDbType.Text),
                new SqlParameter("@StatusOfDuty",SqlDbType.Text),
                new SqlParameter("@RecordOftrain",SqlDbType.Text),
                new SqlParameter("@cMemo",SqlDbType.VarChar,16),
                new SqlParameter("@ArchivesID",SqlDbType.Int,4),
                new SqlParameter("@UserID",SqlDbType.Int,4),
                new SqlParameter("@isSelImage",SqlDbType.VarChar,2)
            };
            para[0].Value = number;
            para[1].Value = nationality;
            para[2].Value = iDCard;
            para[3].Value = nativePlace;
            para[4].Value = statusOfMarry;
            para[5].Value = educationalLevel;
            para[6].Value = speciality;
            para[7].Value = graduatedWhere;
            para[8].Value = inDeptDate;
            para[9].Value = dept;
            para[10].Value = duty;
            para[11].Value = statusOfPolitics;
            para[12].Value = addressOfHome;
            para[13].Value = phoneOfHome;
            para[14].Value = email;
            para[15].Value = photo;
            para[16].Value = statusOfEducational;
            para[17].Value = experiencOfWork;
            para[18].Value = relationOfSociety;
            para[19].Value = recordOfEncouragement;
            para[20].Value = statusOfDuty;
            para[21].Value = recordOftrain;
            para[22].Value = cMemo;
            // Marking this parameter as Output lets the procedure write the new archive's ID into
            // para[23].Value once it has run.
            para[23].Direction = ParameterDirection.Output;
            para[24].Value = userID;
            // Here @isSelImage is declared VarChar(2), while Update declares @IsSelImage as
            // VarChar(10), and the two names differ in case.
            para[25].Value = isSelImage;

            try
            {
                // If this throws a SqlException, the error is logged and execution continues to
                // the return, where para[23].Value has not been set to an int.
                RunProcedureRowsAffected("sp_Archives_CreateArchives", para, out affected);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            // The output value is checked before casting. If the procedure sets @ArchivesID to 57,
            // Value holds a boxed int 57 and 57 is returned. If the call failed, or the value came
            // back as DBNull or another type, the result is 0, so callers should treat 0 as "no
            // archive created".
            return para[23].Value is int ? (int)para[23].Value : 0;
        }

        /// <summary>
        /// 编辑个人档案
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="nationality">国籍</param>
        /// <param name="iDCard">身份证</param>
        /// <param name="nativePlace">籍贯</param>
        /// <param name="statusOfMarry">婚姻状况</param>
        /// <param name="educationalLevel">学历</param>
        /// <param name="speciality">专业</param>
        /// <param name="graduatedWhere">毕业院校</param>
        /// <param name="inDeptDate">入本单位日期</param>
        /// <param name="dept">所在部门</param>
        /// <param name="duty">现任职务</param>
        /// <param name="statusOfPolitics">政治面貌</param>
        /// <param name="addressOfHome">家庭地址</param>
        /// <param name="phoneOfHome">家庭电话</param>
        /// <param name="email">电子邮件</param>
        /// <param name="photo">照片</param>
        /// <param name="statusOfEducational">学习培训情况</param>
        /// <param name="experiencOfWork">工作经历</param>
        /// <param name="relationOfSociety">社会关系</param>
        /// <param name="recordOfEncouragement">奖惩情况</param>
        /// <param name="statusOfDuty">现任职务情况</param>
        /// <param name="userID">用户主键ID</param>
        /// <returns>affered</returns>
        public int Update(string number, string nationality, string iDCard,
            string nativePlace, string statusOfMarry, string educationalLevel,
            string speciality, string graduatedWhere, string inDeptDate,
            string dept, string duty, string statusOfPolitics, string addressOfHome,
            string phoneOfHome, string email, byte[] photo, string statusOfEducational,
            string experiencOfWork, string relationOfSociety, string recordOfEncouragement,
            string statusOfDuty, string recordOftrain, string cMemo, int userID,string isSelImage)
        {
            // Starting at 0 means a caught SqlException makes Update return 0.
            int affected = 0;
            // The layout is the same as in Create but has no @ArchivesID output. That puts @UserID
            // at index 23 and @IsSelImage at 24, one position earlier than in Create for the same
            // values.
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@Number",SqlDbType.VarChar,50),
                new SqlParameter("@Nationality",SqlDbType.VarChar,50),
                new SqlParameter("@IDCard",SqlDbType.VarChar,50),
                new SqlParameter("@NativePlace",SqlDbType.VarChar,50),
                new SqlParameter("@StatusOfMarry",SqlDbType.Char,50),
                new SqlParameter("@EducationalLevel",SqlDbType.VarChar,50),
                new SqlParameter("@Speciality",SqlDbType.VarChar,50),
                new SqlParameter("@GraduatedWhere",SqlDbType.VarChar,50),
                new SqlParameter("@InDeptDate",SqlDbType.VarChar,50),
                new SqlParameter("@Dept",SqlDbType.VarChar,50),
                new SqlParameter("@Duty",SqlDbType.VarChar,50),
                new SqlParameter("@StatusOfPolitics",SqlDbType.VarChar,50),
                new SqlParameter("@AddressOfHome",SqlDbType.VarChar,50),
                new SqlParameter("@PhoneOfHome",SqlDbType.VarChar,50),
                new SqlParameter("@Email",SqlDbType.VarChar,50),
                new SqlParameter("@Photo",SqlDbType.Image),
                new SqlParameter("@StatusOfEducational",SqlDbType.Text),
                new SqlParameter("@ExperiencOfWork",SqlDbType.Text),
                new SqlParameter("@RelationOfSociety",SqlDbType.Text),
                new SqlParameter("@recordOfEncouragement",SqlDbType.Text),
                new SqlParameter("@StatusOfDuty",SqlDbType.Text),
                new SqlParameter("@RecordOftrain",SqlDbType.Text),
                new SqlParameter("@cMemo",SqlDbType.VarChar,16),
                new SqlParameter("@UserID",SqlDbType.Int,4),
                new SqlParameter("@IsSelImage",SqlDbType.VarChar,10)
            };
            para[0].Value = number;
            para[1].Value = nationality;
            para[2].Value = iDCard;
            para[3].Value = nativePlace;
            para[4].Value = statusOfMarry;
            para[5].Value = educationalLevel;
            para[6].Value = speciality;
            para[7].Value = graduatedWhere;
            para[8].Value = inDeptDate;
            para[9].Value = dept;
            para[10].Value = duty;
            para[11].Value = statusOfPolitics;
            para[12].Value = addressOfHome;
            para[13].Value = phoneOfHome;
            para[14].Value = email;
            para[15].Value = photo;
            para[16].Value = statusOfEducational;
            para[17].Value = experiencOfWork;
            para[18].Value = relationOfSociety;
            para[19].Value = recordOfEncouragement;
            para[20].Value = statusOfDuty;
            para[21].Value = recordOftrain;
            para[22].Value = cMemo;
            // Index 23 is @UserID here, whereas the same index is the output parameter in Create,
            // so the two assignment blocks cannot be copied between the methods unchanged.
            para[23].Value = userID;
            para[24].Value = isSelImage;

            try
            {
                // affected is written twice, first through the out argument and then by the
                // assignment of the helper's return value. Under C# evaluation order the return
                // value wins, so Update returns whatever RunProcedureRowsAffected returns.
                affected = RunProcedureRowsAffected("sp_Archives_UpdateArchives", para, out affected);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return affected;
        }

        /// <summary>
        /// 得到图片
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public SqlDataReader GetImageMes(int userID)
        {
            // The reader stays null when the query throws a SqlException, and callers must check
            // for that before reading.
            SqlDataReader data = null;
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@UserID",SqlDbType.Int,4)
            };
            para[0].Value = userID;
            try
            {
                // The subquery matches every ArchivesID linked to the user in
                // Archives_UserArchives, so a user with several links yields several
                // ArchivesID/Photo rows. The reader is returned without being read or disposed
                // here, which leaves disposing it to the caller.
                data = RunSqlReturnDr("SELECT ArchivesID,Photo FROM Archives_Mes WHERE ArchivesID IN (SELECT ArchivesID FROM Archives_UserArchives WHERE UserID = @UserID)", para);
            }
            catch (SqlException err)
            {
                SetError(err.ToString());
            }
            return data;
        }

        /// <summary>
        /// 得到用户的档案信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataRow Retrieve(int userID)
        {
            // Only @UserID is needed. It filters the link table in the subquery, and the outer
            // query then returns the matching Archives_Mes rows.
            SqlParameter[] para = new SqlParameter[]{
                new SqlParameter("@UserID",SqlDbType.Int,4)
            };
            // The user ID is bound as a parameter instead of being concatenated into the SQL text.
            para[0].Value = userID;
            // SELECT * returns every Archives_Mes column, Photo included, in a table named
            // "Archives_Mes". The using block disposes the DataSet when the method returns.
            using (DataSet data = RunSqlReturnDs("SELECT * FROM Archives_Mes WHERE ArchivesID IN (SELECT ArchivesID FROM Archives_UserArchives WHERE UserID = @UserID)", para, "Archives_Mes"))
            {
                // Only the first row is returned, so a user linked to several files gets one of
                // them. With no linked file null is returned. This
                // method has no try block, so a SqlException here reaches the caller and is not
                // logged.
                if (data.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                return data.Tables[0].Rows[0];
            }
        }
    }
}
