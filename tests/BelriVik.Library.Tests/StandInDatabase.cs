using System;
using System.Data.SqlClient;
using System.IO;
using SqlServerStandIn;
using Xunit;

namespace BelriVik.Library.Tests
{
    /// <summary>A fresh stand-in SQL Server on a free loopback port with REPORTS.sql and Host.sql loaded.</summary>
    public abstract class StandInDatabase : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own server and sees no
        /// other test's rows.
        /// </summary>
        readonly StandInServer _server;
        protected readonly string ConnectionString;

        protected StandInDatabase()
        {
            // This walks up from the output folder. If no parent holds the script, the walk
            // reaches the root, and Path.Combine then throws on the null directory.
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "Database", "REPORTS.sql"))) root = Path.GetDirectoryName(root);
            // Port 0 asks for any free port, which is read back through Port. REPORTS.sql is
            // loaded before Host.sql.
            _server = new StandInServer(0, Path.Combine(root, "src", "Database", "REPORTS.sql"), Path.Combine(root, "stubs", "SqlServer", "Host.sql"));
            ConnectionString = $"Data Source=127.0.0.1,{_server.Port};Initial Catalog=REPORTS;User ID=report;Password=report";
        }

        /// <summary>Plain SQL, as the hospital's other systems (the EMR, the user system) would put rows in.</summary>
        protected void Sql(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The connection string with a pool of one: a call that keeps its connection leaves the next one waiting, then failing.</summary>
        protected string OneConnection => ConnectionString + ";Max Pool Size=1;Connect Timeout=2";

        /// <summary>Drops the table; then each call, made through <see cref="OneConnection"/>, fails with the database's own error.</summary>
        protected void EachFailsWithTheDatabaseError(string table, params Func<object>[] calls)
        {
            // The drop goes through the normal pool, so it never waits on the pool of one.
            Sql($"DROP TABLE {table}");
            foreach (var call in calls) Assert.Throws<SqlException>(call);
        }

        /// <summary>
        /// The server is stopped after each test.
        /// </summary>
        public void Dispose() => _server.Dispose();
    }
}
