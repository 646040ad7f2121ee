/*
 * Tells whether any User row has the given name; the brackets quote User as a table name.
 */
namespace EvreTix.BLL
{
    /// <summary>Front-end users.</summary>
    public class B_User
    {
        public bool IsExist(string userName)
        {
            return System.Convert.ToInt32(DBHelper.Scalar("select count(*) from [User] where UserName=@p0", userName)) > 0;
        }
    }
}
