/*
 * Reads and writes yearly patient summaries and system settings in the REPORTS database through
 * SqlClient. Each method opens its own connection from _connectionString, builds its SQL in a
 * StringBuilder, binds values as parameters and reads at most the first row returned. Summary rows
 * share one table: rows with a facility code hold locally entered data, and rows without one hold
 * EMR data. When _fetchDataSource is "SP", EMR data comes from a stored procedure instead. The
 * settings table is read and written as a single record.
 */
using System;
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System.Text;
using System.Data.SqlClient;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        /// <summary>
        /// Get Summary Of Patients BY YEAR: Local Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public SummaryOfPatientsDbModel GetSummaryOfPatientsByYear(string year)
        {
            try
            {
                // Starts as an empty model, so a year with no matching row returns an instance
                // with default values, not null as the EMR variant does.
                SummaryOfPatientsDbModel obj = new SummaryOfPatientsDbModel();
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT * FROM REPORTS..tbDohSummaryOfPatients ");
                // HfHudCode IS NOT NULL keeps only rows that carry a facility code;
                // GetEmrSummaryOfPatientsByYear reads the rows where it is null from the same
                // table.
                sql.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sql.ToString(), connection);
                // A null year is sent as an empty string rather than a null value.
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is read. The query has no ORDER BY, so if several
                        // rows match, the server decides which one is returned.
                        if (reader.Read())
                        {
                            // The typed getters throw when the column is DBNull, while ToString on
                            // DBNull yields an empty string. The count columns may be null, but
                            // Id, the dates, Draft and Version may not.
                            obj = new SummaryOfPatientsDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TotalInPatients = reader["TotalInPatients"].ToString(),
                                TotalNewborn = reader["TotalNewborn"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                TotalPad = reader["TotalPad"].ToString(),
                                TotalIbd = reader["TotalIbd"].ToString(),
                                TotalInpatientTransTo = reader["TotalInpatientTransTo"].ToString(),
                                TotalInpatientTransFrom = reader["TotalInpatientTransFrom"].ToString(),
                                TotalPatientsRemaining = reader["TotalPatientsRemaining"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                connection.Close();
                sql = null;
                return obj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Summary Of Patients BY YEAR: EMR Database
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public SummaryOfPatientsDbModel GetEmrSummaryOfPatientsByYear(string year)
        {
            try
            {
                // Stays null when nothing matches, so callers must check for null.
                SummaryOfPatientsDbModel obj = null;
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                StringBuilder sql = new StringBuilder();

                // With "SP", the stored procedure is called with @year as its argument. Any other
                // value reads the table rows whose HfHudCode is null.
                if(_fetchDataSource == "SP")
                {
                    //Used Query
                    sql.Append("REPORTS..sp_Doh_Chapter4 @year");
                }
                else
                {
                    //Used Tables
                    sql.Append("SELECT * FROM REPORTS..tbDohSummaryOfPatients ");
                    sql.Append("WHERE HfHudCode IS NULL AND ReportingYear = @year");
                }

                SqlCommand cmd = new SqlCommand(sql.ToString(), connection);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                // Raises the timeout to 600 seconds (ten minutes) from the SqlCommand default of
                // 30, giving a long-running procedure time to finish.
                cmd.CommandTimeout = 600;


                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Only the year and the totals are mapped, so Id, HfHudCode, Draft,
                            // Version and the timestamps keep their default values. The
                            // procedure's result set must expose these same column names.
                            obj = new SummaryOfPatientsDbModel
                            {
                                ReportingYear = reader["ReportingYear"].ToString(),
                                TotalInPatients = reader["TotalInPatients"].ToString(),
                                TotalNewborn = reader["TotalNewborn"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                TotalPad = reader["TotalPad"].ToString(),
                                TotalIbd = reader["TotalIbd"].ToString(),
                                TotalInpatientTransTo = reader["TotalInpatientTransTo"].ToString(),
                                TotalInpatientTransFrom = reader["TotalInpatientTransFrom"].ToString(),
                                TotalPatientsRemaining = reader["TotalPatientsRemaining"].ToString(),
                            };
                        }
                    }
                }
                connection.Close();
                sql = null;
                return obj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get Default System Settings
        /// </summary>
        /// <returns></returns>
        public SystemSettingsDbModel GetSystemSettings()
        {
            // Stays null when the table is empty, which a caller can use to choose isNew = true in
            // SaveSystemSettings.
            SystemSettingsDbModel obj = null;
            using SqlConnection connection = new SqlConnection(_connectionString);
            connection.Open();

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT * ");
            sql.Append("FROM REPORTS..tbDohSystemSettings ");

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection);

            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                // Reads the first row with no filter, so the table is treated as holding one
                // settings record.
                if (reader.Read())
                {
                    // Key comes from the WebServiceKey column, which SaveSystemSettings never
                    // writes.
                    obj = new SystemSettingsDbModel
                    {
                        Key = reader["WebServiceKey"].ToString(),
                        HfHudCode = reader["HfHudCode"].ToString(),
                        IsDemoMode = reader.GetBoolean(reader.GetOrdinal("IsDemoMode"))
                    };
                }
            }
            connection.Close();
            sql = null;
            return obj;
        }

        /// <summary>
        /// Add or update System Settings
        /// </summary>
        /// <param name="isNew"></param>
        /// <param name="systemSettingsData"></param>
        /// <returns></returns>
        public bool SaveSystemSettings(bool isNew, SystemSettingsDbModel systemSettingsData)
        {
            try
            {
                bool isSuccess = false;
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                StringBuilder sql = new StringBuilder();

                // isNew picks INSERT or UPDATE and must match the table's state. For example, if
                // isNew is false on an empty table, nothing is updated and the method returns
                // false.
                if(isNew == true)
                {
                    sql.Append("INSERT INTO REPORTS..tbDohSystemSettings ");
                    sql.Append("(HfHudCode, IsDemoMode) ");
                    sql.Append("VALUES ");
                    sql.Append("(@hfHudCode, @isDemoMode)");
                }
                else
                {
                    // The UPDATE has no WHERE clause, so it sets these values on every row in the
                    // table.
                    sql.Append("UPDATE REPORTS..tbDohSystemSettings ");
                    sql.Append("SET HfHudCode = @hfHudCode,");
                    sql.Append("IsDemoMode = @isDemoMode");
                }

                SqlCommand cmd = new SqlCommand(sql.ToString(), connection);
                // A null HfHudCode is stored as an empty string.
                cmd.Parameters.AddWithValue("@hfHudCode", systemSettingsData.HfHudCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@isDemoMode", systemSettingsData.IsDemoMode);
                int rowsAffected = 0;
                rowsAffected = cmd.ExecuteNonQuery();
                connection.Close();

                // True when at least one row was inserted or updated. A SQL error is not turned
                // into false; the catch below rethrows it.
                isSuccess = rowsAffected > 0 ? true : false;
                return isSuccess;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
