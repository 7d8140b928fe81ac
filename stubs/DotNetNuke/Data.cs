// Stand-in for the DotNetNuke platform (not the real DotNetNuke): the site's one SQLite
// database, reached through the "SiteSqlServer" connection string of web.config.
using System;
using System.Configuration;
using System.Data;
using System.Web;
using Mono.Data.Sqlite;

namespace DotNetNuke.Data
{
    public class DataProvider
    {
        private static readonly DataProvider instance = new DataProvider();
        private static string connectionString;

        public static DataProvider Instance() { return instance; }

        /// <summary>Set by a test; otherwise read from web.config, with |DataDirectory| = the site's App_Data.</summary>
        public static string ConnectionString
        {
            get
            {
                if (connectionString == null)
                {
                    string cs = ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString;
                    string dataDir = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                        ?? System.IO.Path.Combine(HttpRuntime.AppDomainAppPath ?? ".", "App_Data");
                    connectionString = cs.Replace("|DataDirectory|", dataDir.TrimEnd('/', '\\'));
                }
                return connectionString;
            }
            set { connectionString = value; }
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] args)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return command;
        }

        private static SqliteConnection Open()
        {
            var connection = new SqliteConnection(ConnectionString);
            connection.Open();
            using (var pragma = new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 5000;", connection))
            {
                pragma.ExecuteNonQuery();
            }
            return connection;
        }

        /// <summary>Runs SQL whose values are the parameters @p0, @p1, ... in the order given.</summary>
        public int ExecuteNonQuery(string sql, params object[] args)
        {
            // Here sql is the statement text itself, run on SQLite with its values bound as @p0,
            // @p1 and so on; in DotNetNuke the first argument of ExecuteNonQuery names a stored
            // procedure instead.
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            {
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        public DataSet ExecuteDataSet(string sql, params object[] args)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, args))
            using (var adapter = new SqliteDataAdapter(command))
            {
                var data = new DataSet();
                adapter.Fill(data);
                return data;
            }
        }

        public DataTable ExecuteTable(string sql, params object[] args)
        {
            DataSet data = ExecuteDataSet(sql, args);
            return data.Tables.Count > 0 ? data.Tables[0] : new DataTable();
        }
    }
}
