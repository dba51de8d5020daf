/*
 * Reads and writes yearly hospital operations figures in two SQL Server tables, one for deaths and
 * one for HAI, through ADO.NET. Each method follows one pattern: open a new SqlConnection from the
 * shared _connectionString, build SQL in a StringBuilder, bind values with AddWithValue, run the
 * command, and map columns by name onto OperationsDeathsDbModel or OperationsHAIDbModel. Facility
 * rows are the ones with a non-null HfHudCode. GetEmrOperationsDeathsByYear instead reads the rows
 * with a null HfHudCode, or calls a stored procedure when _fetchDataSource is "SP". No method
 * depends on another having run first, and each one opens and disposes its own connection.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        /// <summary>
        /// Returns every facility deaths row for one reporting year. When the query finds no rows
        /// it returns null, not an empty list, because dataList is created only inside the HasRows
        /// branch. Callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<OperationsDeathsDbModel> GetOperationsDeathsListByYear(string year)
        {
            // The catch rethrows whatever it catches. Callers therefore see the original exception
            // type, whether it came from Open, from ExecuteReader or from a column read.
            try
            {
                List<OperationsDeathsDbModel> dataList = null;

                // The using declaration disposes the connection when the method exits, including
                // when a read throws partway through the loop.
                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                // The two-part name REPORTS..tbDohOperationsDeaths resolves against the default
                // schema of the REPORTS database, so the query does not depend on which database
                // the connection string opens.
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsDeaths ");
                // HfHudCode IS NOT NULL keeps only facility rows. The rows with a null code are
                // the ones GetEmrOperationsDeathsByYear reads.
                commandString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                var cmd = new SqlCommand(commandString.ToString(), conn);
                // A null year is sent as an empty string, so the parameter always carries a value.
                // The query then matches only rows whose ReportingYear is empty, and with none the
                // method returns null.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = cmd.ExecuteReader())
                {
                    // HasRows decides whether the list is created at all, and that is what makes a
                    // miss return null.
                    if (reader.HasRows)
                    {
                        dataList = new List<OperationsDeathsDbModel>();
                        // Rows are added in the order the server returns them. With no ORDER BY in
                        // the query, that order is not fixed.
                        while (reader.Read())
                        {
                            // Most figures are read with GetString, which throws on a database
                            // NULL. A NULL in any of those columns, or in the date, Draft or
                            // Version columns, aborts the whole read. HfHudCode and ReportingYear
                            // go through the indexer and ToString, which turns a NULL into an
                            // empty string.
                            dataList.Add(new OperationsDeathsDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalDeaths = reader.GetString(reader.GetOrdinal("TotalDeaths")),
                                TotalDeaths48Down = reader.GetString(reader.GetOrdinal("TotalDeaths48Down")),
                                TotalDeaths48Up = reader.GetString(reader.GetOrdinal("TotalDeaths48Up")),
                                TotalErDeaths = reader.GetString(reader.GetOrdinal("TotalerDeaths")),
                                TotalDoa = reader.GetString(reader.GetOrdinal("TotalDoa")),
                                TotalStillBirths = reader.GetString(reader.GetOrdinal("TotalStillBirths")),
                                TotalNeonatalDeaths = reader.GetString(reader.GetOrdinal("TotalNeonatalDeaths")),
                                TotalMaternalDeaths = reader.GetString(reader.GetOrdinal("TotalMaternalDeaths")),
                                TotalDeathsNewborn = reader.GetString(reader.GetOrdinal("TotalDeathsNewborn")),
                                TotalDischargeDeaths = reader.GetString(reader.GetOrdinal("TotalDischargeDeaths")),
                                GrossDeathRate = reader.GetString(reader.GetOrdinal("GrossDeathRate")),
                                NdrNumerator = reader.GetString(reader.GetOrdinal("NdrNumerator")),
                                NdrDenominator = reader.GetString(reader.GetOrdinal("NdrDenominator")),
                                NetDeathRate = reader.GetString(reader.GetOrdinal("NetDeathRate")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return dataList;
            }
            catch (Exception ex)
            {
                // Failures propagate to the caller unchanged in type; nothing is retried or
                // swallowed, and the using declaration still disposes the connection.
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one facility deaths row by its Id. It returns null when the Id does not exist,
        /// or when the Id belongs to a row whose HfHudCode is null, since the filter excludes such
        /// rows.
        /// </summary>
        public OperationsDeathsDbModel GetOperationsDeathsById(int id)
        {
            try
            {
                OperationsDeathsDbModel data = null;

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsDeaths ");
                commandString.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");
                var cmd = new SqlCommand(commandString.ToString(), conn);
                // AddWithValue infers an int SQL parameter from the int argument, so the Id
                // comparison needs no conversion.
                cmd.Parameters.AddWithValue("@Id", id);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is mapped. Id is the row key, so at most one row is
                        // expected.
                        if (reader.Read())
                        {
                            data = new OperationsDeathsDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalDeaths = reader.GetString(reader.GetOrdinal("TotalDeaths")),
                                TotalDeaths48Down = reader.GetString(reader.GetOrdinal("TotalDeaths48Down")),
                                TotalDeaths48Up = reader.GetString(reader.GetOrdinal("TotalDeaths48Up")),
                                TotalErDeaths = reader.GetString(reader.GetOrdinal("TotalerDeaths")),
                                TotalDoa = reader.GetString(reader.GetOrdinal("TotalDoa")),
                                TotalStillBirths = reader.GetString(reader.GetOrdinal("TotalStillBirths")),
                                TotalNeonatalDeaths = reader.GetString(reader.GetOrdinal("TotalNeonatalDeaths")),
                                TotalMaternalDeaths = reader.GetString(reader.GetOrdinal("TotalMaternalDeaths")),
                                TotalDeathsNewborn = reader.GetString(reader.GetOrdinal("TotalDeathsNewborn")),
                                TotalDischargeDeaths = reader.GetString(reader.GetOrdinal("TotalDischargeDeaths")),
                                GrossDeathRate = reader.GetString(reader.GetOrdinal("GrossDeathRate")),
                                NdrNumerator = reader.GetString(reader.GetOrdinal("NdrNumerator")),
                                NdrDenominator = reader.GetString(reader.GetOrdinal("NdrDenominator")),
                                NetDeathRate = reader.GetString(reader.GetOrdinal("NetDeathRate")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first facility deaths row found for the year. Unlike
        /// GetOperationsDeathsById, a miss yields a new OperationsDeathsDbModel with default values
        /// rather than null, so a null check cannot detect the miss.
        /// </summary>
        public OperationsDeathsDbModel GetOperationsDeathsByYear(string year)
        {
            try
            {
                // The model is created before the query so the no-row path returns an object
                // instead of null. When a row is read, this instance is replaced entirely.
                OperationsDeathsDbModel data = new OperationsDeathsDbModel();

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsDeaths ");
                commandString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                var cmd = new SqlCommand(commandString.ToString(), conn);
                // A null year becomes an empty string here too, which normally matches nothing and
                // leads to the empty model being returned.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // When several facilities report in the same year, only the first row the
                        // server returns is mapped and the rest are ignored. With no ORDER BY,
                        // which facility that is is not fixed.
                        if (reader.Read())
                        {
                            data = new OperationsDeathsDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalDeaths = reader.GetString(reader.GetOrdinal("TotalDeaths")),
                                TotalDeaths48Down = reader.GetString(reader.GetOrdinal("TotalDeaths48Down")),
                                TotalDeaths48Up = reader.GetString(reader.GetOrdinal("TotalDeaths48Up")),
                                TotalErDeaths = reader.GetString(reader.GetOrdinal("TotalerDeaths")),
                                TotalDoa = reader.GetString(reader.GetOrdinal("TotalDoa")),
                                TotalStillBirths = reader.GetString(reader.GetOrdinal("TotalStillBirths")),
                                TotalNeonatalDeaths = reader.GetString(reader.GetOrdinal("TotalNeonatalDeaths")),
                                TotalMaternalDeaths = reader.GetString(reader.GetOrdinal("TotalMaternalDeaths")),
                                TotalDeathsNewborn = reader.GetString(reader.GetOrdinal("TotalDeathsNewborn")),
                                TotalDischargeDeaths = reader.GetString(reader.GetOrdinal("TotalDischargeDeaths")),
                                GrossDeathRate = reader.GetString(reader.GetOrdinal("GrossDeathRate")),
                                NdrNumerator = reader.GetString(reader.GetOrdinal("NdrNumerator")),
                                NdrDenominator = reader.GetString(reader.GetOrdinal("NdrDenominator")),
                                NetDeathRate = reader.GetString(reader.GetOrdinal("NetDeathRate")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the single deaths record for a year that has no facility code, and returns null
        /// when nothing comes back. The source depends on _fetchDataSource: "SP" runs the stored
        /// procedure sp_Doh_Chapter14 with the year, and any other value reads the table rows whose
        /// HfHudCode is null.
        /// </summary>
        public OperationsDeathsDbModel GetEmrOperationsDeathsByYear(string year)
        {
            try
            {
                OperationsDeathsDbModel data = null;

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();

                // The string comparison is exact and case-sensitive, so a value such as "sp" or "
                // SP" falls through to the table query.
                if (_fetchDataSource == "SP")
                {
                    // The command keeps the default CommandType.Text. A procedure name that begins
                    // a batch runs without EXEC, and @ReportingYear is bound from the parameter
                    // added below.
                    commandString.Append("REPORTS..sp_Doh_Chapter14 @ReportingYear");
                }
                else
                {
                    commandString.Append("SELECT * FROM REPORTS..tbDohOperationsDeaths ");
                    // HfHudCode IS NULL selects rows without a facility code, the opposite of the
                    // filter in the other SELECTs and in the UPDATE.
                    commandString.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                var cmd = new SqlCommand(commandString.ToString(), conn);
                // On both branches a null year is passed as an empty string, including to the
                // stored procedure.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // The 600-second timeout, ten minutes against the 30-second default, covers both
                // branches. A command still running after that fails with a SqlException.
                cmd.CommandTimeout = 600;
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is read. Any further rows from the procedure or from
                        // the null-code filter are ignored.
                        if (reader.Read())
                        {
                            // Every field goes through the indexer and ToString, so a NULL becomes
                            // an empty string instead of throwing, and a numeric result column
                            // becomes its text, e.g. an int 12 becomes "12". Only the columns
                            // named here must exist in the result; Id, HfHudCode, the dates, Draft
                            // and Version keep their default values.
                            data = new OperationsDeathsDbModel()
                            {
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDeaths48Down = reader["TotalDeaths48Down"].ToString(),
                                TotalDeaths48Up = reader["TotalDeaths48Up"].ToString(),
                                TotalErDeaths = reader["TotalErDeaths"].ToString(),
                                TotalDoa = reader["TotalDoa"].ToString(),
                                TotalStillBirths = reader["TotalStillBirths"].ToString(),
                                TotalNeonatalDeaths = reader["TotalNeonatalDeaths"].ToString(),
                                TotalMaternalDeaths = reader["TotalMaternalDeaths"].ToString(),
                                TotalDeathsNewborn = reader["TotalDeathsNewborn"].ToString(),
                                TotalDischargeDeaths = reader["TotalDischargeDeaths"].ToString(),
                                GrossDeathRate = reader["GrossDeathRate"].ToString(),
                                NdrNumerator = reader["NdrNumerator"].ToString(),
                                NdrDenominator = reader["NdrDenominator"].ToString(),
                                NetDeathRate = reader["NetDeathRate"].ToString()

                            };
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one deaths row and returns its new identity. The INSERT and SELECT
        /// SCOPE_IDENTITY() run as one batch on the same connection, so the value returned is the
        /// identity generated by this insert in this scope, not one created by a trigger or another
        /// session.
        /// </summary>
        public int AddOperationsDeaths(OperationsDeathsDbModel dbObj)
        {
            try
            {
                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                commandString.Append("INSERT INTO REPORTS..tbDohOperationsDeaths ");
                // The column list and the VALUES list must stay in the same order, because values
                // are matched to columns by position, not by parameter name.
                commandString.Append("(HfHudCode, TotalDeaths, TotalDeaths48Down, TotalDeaths48Up, TotalerDeaths, TotalDoa, TotalStillBirths, TotalNeonatalDeaths, TotalMaternalDeaths, TotalDeathsNewborn, TotalDischargeDeaths, GrossDeathRate, NdrNumerator, NdrDenominator, NetDeathRate, TransactionDateTime, ReportingYear, Draft, DraftDateTime, Version, InsertDateTime) ");
                commandString.Append("VALUES ");
                commandString.Append("(@HfHudCode, @TotalDeaths, @TotalDeaths48Down, @TotalDeaths48Up, @TotalerDeaths, @TotalDoa, @TotalStillBirths, @TotalNeonatalDeaths, @TotalMaternalDeaths, @TotalDeathsNewborn, @TotalDischargeDeaths, @GrossDeathRate, @NdrNumerator, @NdrDenominator, @NetDeathRate, @TransactionDateTime, @ReportingYear, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY yields a numeric value, which ExecuteScalar returns boxed as a
                // decimal. The return statement converts it to int through its string form.
                commandString.Append("SELECT SCOPE_IDENTITY();");
                var cmd = new SqlCommand(commandString.ToString(), conn);
                // AddWithValue infers each SQL type from the .NET value. A property left null
                // produces a parameter with no value, which makes the command fail, so every
                // property must be set before this call.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                cmd.Parameters.AddWithValue("@TotalDeaths48Down", dbObj.TotalDeaths48Down);
                cmd.Parameters.AddWithValue("@TotalDeaths48Up", dbObj.TotalDeaths48Up);
                // The model's TotalErDeaths property binds to the @TotalerDeaths placeholder used
                // in the VALUES list, so the parameter name here must match that placeholder.
                cmd.Parameters.AddWithValue("@TotalerDeaths", dbObj.TotalErDeaths);
                cmd.Parameters.AddWithValue("@TotalDoa", dbObj.TotalDoa);
                cmd.Parameters.AddWithValue("@TotalStillBirths", dbObj.TotalStillBirths);
                cmd.Parameters.AddWithValue("@TotalNeonatalDeaths", dbObj.TotalNeonatalDeaths);
                cmd.Parameters.AddWithValue("@TotalMaternalDeaths", dbObj.TotalMaternalDeaths);
                cmd.Parameters.AddWithValue("@TotalDeathsNewborn", dbObj.TotalDeathsNewborn);
                cmd.Parameters.AddWithValue("@TotalDischargeDeaths", dbObj.TotalDischargeDeaths);
                cmd.Parameters.AddWithValue("@GrossDeathRate", dbObj.GrossDeathRate);
                cmd.Parameters.AddWithValue("@NdrNumerator", dbObj.NdrNumerator);
                cmd.Parameters.AddWithValue("@NdrDenominator", dbObj.NdrDenominator);
                cmd.Parameters.AddWithValue("@NetDeathRate", dbObj.NetDeathRate);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                // The three timestamps are written exactly as the caller supplies them; nothing
                // here stamps the current time.
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                // Version is written as supplied, with no increment and no concurrency check, and
                // the same holds in UpdateOperationsDeaths.
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // ExecuteScalar returns the first column of the first row of the first result set
                // the batch produces, which here is the SCOPE_IDENTITY value.
                object insertedId = cmd.ExecuteScalar();
                conn.Close();
                // Example: a new identity of 57 arrives as decimal 57, ToString gives "57", and
                // int.Parse returns 57. If no identity was produced, the value is DBNull, ToString
                // gives an empty string, and int.Parse throws FormatException.
                return int.Parse(insertedId.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the facility deaths row identified by dbObj.Id with the
        /// values on dbObj, including InsertDateTime and Version. It returns dbObj.Id as passed in,
        /// whether or not a row matched; the row count from ExecuteNonQuery is not handed back.
        /// </summary>
        public int UpdateOperationsDeaths(OperationsDeathsDbModel dbObj)
        {
            try
            {
                using var conn = new SqlConnection(_connectionString);
                conn.Open();
                var commandString = new StringBuilder();
                commandString.Append("UPDATE REPORTS..tbDohOperationsDeaths ");
                // string.Format with no arguments and no braces returns each literal unchanged.
                // The pieces join with no space after most commas, which SQL accepts, and the last
                // SET item has no comma so the WHERE clause follows directly.
                commandString.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                commandString.Append(string.Format("TotalDeaths = @TotalDeaths,"));
                commandString.Append(string.Format("TotalDeaths48Down = @TotalDeaths48Down,"));
                commandString.Append(string.Format("TotalDeaths48Up = @TotalDeaths48Up,"));
                commandString.Append(string.Format("TotalErDeaths = @TotalErDeaths,"));
                commandString.Append(string.Format("TotalDoa = @TotalDoa,"));
                commandString.Append(string.Format("TotalStillBirths = @TotalStillBirths,"));
                commandString.Append(string.Format("TotalNeonatalDeaths = @TotalNeonatalDeaths,"));
                commandString.Append(string.Format("TotalMaternalDeaths = @TotalMaternalDeaths,"));
                commandString.Append(string.Format("TotalDeathsNewborn = @TotalDeathsNewborn,"));
                commandString.Append(string.Format("TotalDischargeDeaths = @TotalDischargeDeaths,"));
                commandString.Append(string.Format("GrossDeathRate = @GrossDeathRate,"));
                commandString.Append(string.Format("NdrNumerator = @NdrNumerator,"));
                commandString.Append(string.Format("NdrDenominator = @NdrDenominator,"));
                commandString.Append(string.Format("NetDeathRate = @NetDeathRate,"));
                commandString.Append(string.Format("ReportingYear = @ReportingYear,"));
                commandString.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                commandString.Append(string.Format("Draft = @Draft, "));
                commandString.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                commandString.Append(string.Format("Version = @Version, "));
                commandString.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Because of HfHudCode IS NOT NULL, this update never touches a row without a
                // facility code, even when its Id is given.
                commandString.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));
                var cmd = new SqlCommand(commandString.ToString(), conn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                cmd.Parameters.AddWithValue("@TotalDeaths48Down", dbObj.TotalDeaths48Down);
                cmd.Parameters.AddWithValue("@TotalDeaths48Up", dbObj.TotalDeaths48Up);
                cmd.Parameters.AddWithValue("@TotalErDeaths", dbObj.TotalErDeaths);
                cmd.Parameters.AddWithValue("@TotalDoa", dbObj.TotalDoa);
                cmd.Parameters.AddWithValue("@TotalStillBirths", dbObj.TotalStillBirths);
                cmd.Parameters.AddWithValue("@TotalNeonatalDeaths", dbObj.TotalNeonatalDeaths);
                cmd.Parameters.AddWithValue("@TotalMaternalDeaths", dbObj.TotalMaternalDeaths);
                cmd.Parameters.AddWithValue("@TotalDeathsNewborn", dbObj.TotalDeathsNewborn);
                cmd.Parameters.AddWithValue("@TotalDischargeDeaths", dbObj.TotalDischargeDeaths);
                cmd.Parameters.AddWithValue("@GrossDeathRate", dbObj.GrossDeathRate);
                cmd.Parameters.AddWithValue("@NdrNumerator", dbObj.NdrNumerator);
                cmd.Parameters.AddWithValue("@NdrDenominator", dbObj.NdrDenominator);
                cmd.Parameters.AddWithValue("@NetDeathRate", dbObj.NetDeathRate);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @Id is added last, but order does not matter here because SqlClient matches
                // these parameters to the SQL by name.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                // The update runs without an explicit transaction, so it takes effect as soon as
                // ExecuteNonQuery completes.
                var results = cmd.ExecuteNonQuery();
                conn.Close();
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every facility HAI row across all reporting years. When no rows match, it
        /// returns the list created at the start, so the result is empty rather than null, unlike
        /// GetOperationsDeathsListByYear.
        /// </summary>
        public IEnumerable<OperationsHAIDbModel> GetOperationsHAIList()
        {
            try
            {
                List<OperationsHAIDbModel> dataList = new List<OperationsHAIDbModel>();

                using var conn = new SqlConnection(_connectionString);
                conn.Open();
                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsHAI ");
                // There is no year filter and no ORDER BY, so the size and order of the result
                // follow whatever the table holds.
                commandString.Append("WHERE HfHudCode IS NOT NULL");
                var cmd = new SqlCommand(commandString.ToString(), conn);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dataList = new List<OperationsHAIDbModel>();
                        while (reader.Read())
                        {
                            // ReportingYear is read here with GetString, which needs the column to
                            // come back as a string type and throws on NULL. The single-row HAI
                            // reads use the indexer and ToString for that column instead.
                            dataList.Add(new OperationsHAIDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NumHai = reader.GetString(reader.GetOrdinal("NumHai")),
                                NumDischarges = reader.GetString(reader.GetOrdinal("NumDischarges")),
                                InfectionRate = reader.GetString(reader.GetOrdinal("InfectionRate")),
                                PatientNumVap = reader.GetString(reader.GetOrdinal("PatientNumVap")),
                                TotalVentilatorDays = reader.GetString(reader.GetOrdinal("TotalVentilatorDays")),
                                ResultVap = reader.GetString(reader.GetOrdinal("ResultVap")),
                                PatientNumBsi = reader.GetString(reader.GetOrdinal("PatientNumBsi")),
                                TotalNumCentralline = reader.GetString(reader.GetOrdinal("TotalNumCentralline")),
                                ResultBsi = reader.GetString(reader.GetOrdinal("ResultBsi")),
                                PatientNumUti = reader.GetString(reader.GetOrdinal("PatientNumUti")),
                                TotalCatheterDays = reader.GetString(reader.GetOrdinal("TotalCatheterDays")),
                                ResultUti = reader.GetString(reader.GetOrdinal("ResultUti")),
                                NumSsi = reader.GetString(reader.GetOrdinal("NumSsi")),
                                TotalProceduresDone = reader.GetString(reader.GetOrdinal("TotalProceduresDone")),
                                ResultSsi = reader.GetString(reader.GetOrdinal("ResultSsi")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return dataList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works like GetOperationsHAIList but is limited to one reporting year. A null year is
        /// sent as an empty string, and a year with no rows gives an empty list.
        /// </summary>
        public IEnumerable<OperationsHAIDbModel> GetOperationsHAIListByYear(string year)
        {
            try
            {
                List<OperationsHAIDbModel> dataList = new List<OperationsHAIDbModel>();

                using var conn = new SqlConnection(_connectionString);
                conn.Open();
                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsHAI ");
                commandString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");
                var cmd = new SqlCommand(commandString.ToString(), conn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dataList = new List<OperationsHAIDbModel>();
                        // Each matching row becomes one model, and the rows are added in the order
                        // the server returns them.
                        while (reader.Read())
                        {
                            dataList.Add(new OperationsHAIDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NumHai = reader.GetString(reader.GetOrdinal("NumHai")),
                                NumDischarges = reader.GetString(reader.GetOrdinal("NumDischarges")),
                                InfectionRate = reader.GetString(reader.GetOrdinal("InfectionRate")),
                                PatientNumVap = reader.GetString(reader.GetOrdinal("PatientNumVap")),
                                TotalVentilatorDays = reader.GetString(reader.GetOrdinal("TotalVentilatorDays")),
                                ResultVap = reader.GetString(reader.GetOrdinal("ResultVap")),
                                PatientNumBsi = reader.GetString(reader.GetOrdinal("PatientNumBsi")),
                                TotalNumCentralline = reader.GetString(reader.GetOrdinal("TotalNumCentralline")),
                                ResultBsi = reader.GetString(reader.GetOrdinal("ResultBsi")),
                                PatientNumUti = reader.GetString(reader.GetOrdinal("PatientNumUti")),
                                TotalCatheterDays = reader.GetString(reader.GetOrdinal("TotalCatheterDays")),
                                ResultUti = reader.GetString(reader.GetOrdinal("ResultUti")),
                                NumSsi = reader.GetString(reader.GetOrdinal("NumSsi")),
                                TotalProceduresDone = reader.GetString(reader.GetOrdinal("TotalProceduresDone")),
                                ResultSsi = reader.GetString(reader.GetOrdinal("ResultSsi")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return dataList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one facility HAI row by Id. It returns null when no facility row has that Id,
        /// since rows with a null HfHudCode are excluded by the filter.
        /// </summary>
        public OperationsHAIDbModel GetOperationsHAIById(int id)
        {
            try
            {
                OperationsHAIDbModel data = null;

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsHAI ");
                commandString.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");
                var cmd = new SqlCommand(commandString.ToString(), conn);
                cmd.Parameters.AddWithValue("@Id", id);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Except for ReportingYear, which goes through ToString and so
                            // tolerates NULL, each figure is read with GetString and throws if the
                            // column is NULL.
                            data = new OperationsHAIDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NumHai = reader.GetString(reader.GetOrdinal("NumHai")),
                                NumDischarges = reader.GetString(reader.GetOrdinal("NumDischarges")),
                                InfectionRate = reader.GetString(reader.GetOrdinal("InfectionRate")),
                                PatientNumVap = reader.GetString(reader.GetOrdinal("PatientNumVap")),
                                TotalVentilatorDays = reader.GetString(reader.GetOrdinal("TotalVentilatorDays")),
                                ResultVap = reader.GetString(reader.GetOrdinal("ResultVap")),
                                PatientNumBsi = reader.GetString(reader.GetOrdinal("PatientNumBsi")),
                                TotalNumCentralline = reader.GetString(reader.GetOrdinal("TotalNumCentralline")),
                                ResultBsi = reader.GetString(reader.GetOrdinal("ResultBsi")),
                                PatientNumUti = reader.GetString(reader.GetOrdinal("PatientNumUti")),
                                TotalCatheterDays = reader.GetString(reader.GetOrdinal("TotalCatheterDays")),
                                ResultUti = reader.GetString(reader.GetOrdinal("ResultUti")),
                                NumSsi = reader.GetString(reader.GetOrdinal("NumSsi")),
                                TotalProceduresDone = reader.GetString(reader.GetOrdinal("TotalProceduresDone")),
                                ResultSsi = reader.GetString(reader.GetOrdinal("ResultSsi")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first facility HAI row for the year, or a new default OperationsHAIDbModel
        /// when none exists; it never returns null.
        /// </summary>
        public OperationsHAIDbModel GetOperationsHAIByYear(string year)
        {
            try
            {
                // The model is created before the query so the no-row path returns defaults rather
                // than null. It is replaced entirely when a row is read.
                OperationsHAIDbModel data = new OperationsHAIDbModel();

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                var commandString = new StringBuilder();
                commandString.Append("SELECT * FROM REPORTS..tbDohOperationsHAI ");
                commandString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                var cmd = new SqlCommand(commandString.ToString(), conn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first matching row is mapped and other facilities' rows for the
                        // same year are ignored. With no ORDER BY, the row that is chosen is not
                        // fixed.
                        if (reader.Read())
                        {
                            data = new OperationsHAIDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NumHai = reader.GetString(reader.GetOrdinal("NumHai")),
                                NumDischarges = reader.GetString(reader.GetOrdinal("NumDischarges")),
                                InfectionRate = reader.GetString(reader.GetOrdinal("InfectionRate")),
                                PatientNumVap = reader.GetString(reader.GetOrdinal("PatientNumVap")),
                                TotalVentilatorDays = reader.GetString(reader.GetOrdinal("TotalVentilatorDays")),
                                ResultVap = reader.GetString(reader.GetOrdinal("ResultVap")),
                                PatientNumBsi = reader.GetString(reader.GetOrdinal("PatientNumBsi")),
                                TotalNumCentralline = reader.GetString(reader.GetOrdinal("TotalNumCentralline")),
                                ResultBsi = reader.GetString(reader.GetOrdinal("ResultBsi")),
                                PatientNumUti = reader.GetString(reader.GetOrdinal("PatientNumUti")),
                                TotalCatheterDays = reader.GetString(reader.GetOrdinal("TotalCatheterDays")),
                                ResultUti = reader.GetString(reader.GetOrdinal("ResultUti")),
                                NumSsi = reader.GetString(reader.GetOrdinal("NumSsi")),
                                TotalProceduresDone = reader.GetString(reader.GetOrdinal("TotalProceduresDone")),
                                ResultSsi = reader.GetString(reader.GetOrdinal("ResultSsi")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                commandString = null;
                return data;
            }
            catch (Exception ex)
            {
                // The exception reaches the caller with its original type, and the using
                // declaration has already disposed the connection by the time it leaves the
                // method.
                throw ex;
            }
        }
    }
}
