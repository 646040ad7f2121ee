using System;
using System.Data;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>Admins and their session: the signed-in admin's id and RandNumber are kept in the session.</summary>
    public class B_Admin
    {
        /// <summary>Signs the admin in: checks the MD5 of the password and the lock, records the login and a new RandNumber.</summary>
        public bool AdminLogin(string adminName, string password)
        {
            M_AdminInfo info = DBHelper.ToModel<M_AdminInfo>(DBHelper.Query("select * from Admin where AdminName=@p0", adminName));
            if (info.AdminId == 0 || info.IsLock || info.AdminPassword != StringHelper.MD5(password))
            {
                return false;
            }
            HttpContext context = HttpContext.Current;
            info.LastLoginTime = DateTime.Now;
            info.LastLoginIP = context.Request.UserHostAddress;
            info.LoginTimes++;
            info.RandNumber = Guid.NewGuid().ToString("N");
            Update(info);
            context.Session["AdminID"] = info.AdminId;
            context.Session["RandNumber"] = info.RandNumber;
            return true;
        }

        /// <summary>No admin in this session: to the login page, and the response ends.</summary>
        public void CheckIsLogin()
        {
            HttpContext context = HttpContext.Current;
            if (context.Session["AdminID"] == null)
            {
                context.Response.Redirect("/ManageSite/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl), true);
            }
        }

        public M_AdminInfo GetAdminLogin()
        {
            return GetAdminByAdminId(DataConverter.CLng(HttpContext.Current.Session["AdminID"]));
        }

        /// <summary>Refuses a session whose admin, not allowed several logins, has signed in again elsewhere since.</summary>
        public void CheckMultiLogin()
        {
            CheckIsLogin();
            M_AdminInfo info = GetAdminLogin();
            if (!info.EnableMultiLogin && info.RandNumber != HttpContext.Current.Session["RandNumber"] as string)
            {
                function.WriteErrMsg("<li>该帐号已在其他地方登录，请重新登录！</li>", "/ManageSite/Login.aspx");
            }
        }

        /// <summary>Role 1, the super-admin role, holds every permission.</summary>
        public bool ChkPermissions(string code)
        {
            return Array.IndexOf((GetAdminLogin().RoleList + "").Split(','), "1") >= 0;
        }

        public DataTable GetAdminList()
        {
            return DBHelper.Query("select * from Admin");
        }

        public static DataTable GetAdminSelect(string fields, string where, string order)
        {
            return DBHelper.Query("select " + fields + " from Admin where " + where + (string.IsNullOrEmpty(order) ? "" : " order by " + order));
        }

        public static M_AdminInfo GetAdminByAdminId(int adminId)
        {
            return DBHelper.ToModel<M_AdminInfo>(DBHelper.Query("select * from Admin where AdminID=@p0", adminId));
        }

        public static void Update(M_AdminInfo info)
        {
            DBHelper.Save("Admin", info, "AdminID", false);
        }

        public static int Add(M_AdminInfo info)
        {
            return DBHelper.Save("Admin", info, "AdminID", true);
        }

        public static bool IsExist(string adminName)
        {
            return Convert.ToInt32(DBHelper.Scalar("select count(*) from Admin where AdminName=@p0", adminName)) > 0;
        }
    }
}
