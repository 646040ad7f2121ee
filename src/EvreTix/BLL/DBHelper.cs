/*
 * Gives the BLL classes their access to one SQLite file. Query and Scalar each open a new
 * connection through Open, bind their arguments by position as @p0, @p1, ..., run the SQL and
 * dispose the connection. ToModel and Save map between rows and models by reflection, so columns
 * must bear the property names. Open builds the database from its .sql script when the file is
 * missing.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Web.Hosting;
using Mono.Data.Sqlite;

namespace EvreTix.BLL
{
    /// <summary>
    /// The SQLite database that stands in for SQL Server here. The file named by the DBPath setting is made on
    /// first use from the schema file beside it (App_Data/EvreTix.sql). Values go in as parameters @p0, @p1, ...
    /// </summary>
    internal static class DBHelper
    {
        /// <summary>
        /// Shared by every thread, so that two first requests cannot both find the file missing and
        /// both run the schema script.
        /// </summary>
        private static readonly object CreateLock = new object();

        private static SqliteConnection Open()
        {
            string path = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["DBPath"]);
            lock (CreateLock)
            {
                if (!File.Exists(path))
                {
                    // The script is the DBPath file with its extension changed to .sql; opening
                    // the connection makes the empty database file, and the whole script runs as
                    // one command.
                    using (SqliteConnection create = new SqliteConnection("Data Source=" + path))
                    using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.ChangeExtension(path, ".sql")), create))
                    {
                        create.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            SqliteConnection conn = new SqliteConnection("Data Source=" + path);
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                // Argument i is bound as @p plus i: Query(sql, "a", 5) gives @p0 = "a" and @p1 =
                // 5; a null argument is bound as DBNull.Value, SQL NULL.
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static DataTable Query(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
            {
                DataTable dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, args))
            {
                // First column of the first row, or null when there is none; callers running a
                // delete ignore it.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>The first row as a model, each column set into the property of its name; a new model where none.</summary>
        public static T ToModel<T>(DataTable dt) where T : new()
        {
            // No rows gives a model with default values, e.g. AdminId 0, which callers test as
            // "not found".
            T model = new T();
            if (dt.Rows.Count > 0)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    // Lookup ignores case, so column AdminID fills AdminId; a column with no
                    // property, or a NULL cell, leaves the default.
                    PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (p != null && dt.Rows[0][col] != DBNull.Value)
                    {
                        // ChangeType turns, e.g., SQLite's Int64 into int; a value that cannot
                        // convert throws.
                        p.SetValue(model, Convert.ChangeType(dt.Rows[0][col], p.PropertyType), null);
                    }
                }
            }
            return model;
        }

        /// <summary>Inserts every property but the key and returns the new key, or updates them where key = its value.</summary>
        public static int Save(string table, object model, string key, bool insert)
        {
            string cols = "", vals = "", sets = "";
            PropertyInfo[] props = Array.FindAll(model.GetType().GetProperties(), p => !p.Name.Equals(key, StringComparison.OrdinalIgnoreCase));
            // The last slot holds the key: with other properties a, b, c they bind @p0 to @p2 and
            // the key @p3.
            object[] args = new object[props.Length + 1];
            for (int i = 0; i < props.Length; i++)
            {
                string sep = i == 0 ? "" : ",";
                cols += sep + props[i].Name;
                vals += sep + "@p" + i;
                sets += sep + props[i].Name + "=@p" + i;
                args[i] = props[i].GetValue(model, null);
            }
            args[props.Length] = model.GetType().GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(model, null);
            // Insert returns last_insert_rowid(), the new key; update selects the key back, so it
            // returns the key it was given.
            string sql = insert ? "insert into " + table + " (" + cols + ") values (" + vals + "); select last_insert_rowid();"
                                : "update " + table + " set " + sets + " where " + key + "=@p" + props.Length + "; select @p" + props.Length + ";";
            return Convert.ToInt32(Scalar(sql, args));
        }
    }
}
