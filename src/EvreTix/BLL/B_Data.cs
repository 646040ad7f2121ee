/*
 * Tells whether the SQLite database has a table by that name, via sqlite_master.
 */
namespace EvreTix.BLL
{
    public class B_Data
    {
        public bool CheckTable(string tableName)
        {
            return System.Convert.ToInt32(DBHelper.Scalar("select count(*) from sqlite_master where type='table' and name=@p0", tableName)) > 0;
        }
    }
}
