/*
 * Carries one Admin row; DBHelper reads and writes it by name, so each property but AdminId, the
 * key, needs a column of the same name.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>An admin of the Admin table, whose key column is AdminID.</summary>
    public class M_AdminInfo
    {
        /// <summary>
        /// 0 after a lookup that matched no row.
        /// </summary>
        public int AdminId { get; set; }
        public int AdminType { get; set; }
        public int NodeRole { get; set; }
        public int DefaultStart { get; set; }
        public int LoginTimes { get; set; }
        public int AddUserID { get; set; }
        public string AdminName { get; set; }
        /// <summary>
        /// Compared with StringHelper.MD5 of the typed password.
        /// </summary>
        public string AdminPassword { get; set; }
        public string UserName { get; set; }
        public string ManageNode { get; set; }
        public string RoleList { get; set; }
        public string LastLoginIP { get; set; }
        /// <summary>
        /// Replaced at each login; CheckMultiLogin compares it with the session's copy.
        /// </summary>
        public string RandNumber { get; set; }
        public string Theme { get; set; }
        public string AdminTrueName { get; set; }
        public bool EnableMultiLogin { get; set; }
        public bool EnableModifyPassword { get; set; }
        public bool IsLock { get; set; }
        public DateTime LastLoginTime { get; set; }
        public DateTime LastLogoutTime { get; set; }
        public DateTime LastModifyPasswordTime { get; set; }
    }
}
