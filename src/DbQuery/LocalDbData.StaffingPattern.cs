/*
 * Reads and writes staffing-pattern rows in two SQL Server tables, REPORTS..tbDohStaffingPattern
 * and REPORTS..tbDohStaffingPatternOthers, mapping each row by column name onto
 * StaffingPatternDbModel or StaffingPatternOthersDbModel. Every method opens its own SqlConnection
 * from _connectionString, runs a single command, maps the reader and closes the connection, so
 * calls share no connection or reader and need no particular order. The ordinary reads and the
 * update only touch rows whose HfHudCode is not NULL, while the two Emr methods read rows whose
 * HfHudCode is NULL, or a stored procedure's result when _fetchDataSource equals "SP". Empty
 * results differ by method: list reads and by-Id reads give null, while the by-year and
 * by-profession single reads give a default model. Any failure is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

using BelriVik.Library.Models;
using BelriVik.Library.DbContract;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        /// <summary>
        /// Returns every tbDohStaffingPattern row that has an HfHudCode, with all sixteen fields
        /// mapped and in whatever order the server returns them, since there is no ORDER BY. It
        /// returns null rather than an empty list when nothing matches.
        /// </summary>
        public IEnumerable<StaffingPatternDbModel> GetStaffingPatternList()
        {
            // A failure while opening the connection, running the query or reading a column is
            // rethrown to the caller. Nothing is logged or swallowed here.
            try
            {
                // This stays null unless the reader reports rows, so callers must test for null
                // and not for an empty sequence.
                List<StaffingPatternDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                // The connection is opened before ExecuteReader, which requires an open
                // connection. The using declaration above disposes it when the method exits,
                // including when an exception leaves through the catch.
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // In the three-part name REPORTS..tbDohStaffingPattern, REPORTS is the database
                // and the empty schema part falls back to the login's default schema. The trailing
                // space matters because the WHERE fragment is appended directly after it.
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                // Rows with a NULL HfHudCode are excluded here. Those are the rows that
                // GetEmrStaffingPatternListByYear reads when it does not use the stored procedure.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL");

                // The command keeps the default CommandType.Text and the default 30-second
                // timeout, unlike the Emr reads, which raise the timeout to 600.
                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    // The list is only allocated inside this check, which is what makes an empty
                    // result come back as null.
                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternDbModel>();
                        // Each Read advances one row. The loop ends when Read returns false after
                        // the last row.
                        while (sqlReader.Read())
                        {
                            // Columns are located by name with GetOrdinal, so the column order
                            // from SELECT * does not matter, but a renamed or dropped column makes
                            // GetOrdinal throw IndexOutOfRangeException. The typed getters throw
                            // on a NULL value and need matching SQL types: a bit column for Draft
                            // and int columns for Id and Version. HfHudCode is read through the
                            // indexer and ToString, so a DBNull there would become an empty string
                            // rather than throw.
                            dbListObj.Add(new StaffingPatternDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }

                // The connection is closed explicitly before returning. The using declaration
                // still disposes it afterwards, and disposing a closed SqlConnection has no
                // further effect.
                conn.Close();
                sqlQuery = null;
                // The result is either null or a list with at least one element.
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Same as GetStaffingPatternList, but keeps only rows whose ReportingYear text equals year
        /// exactly as stored. The result is null when no row matches.
        /// </summary>
        public IEnumerable<StaffingPatternDbModel> GetStaffingPatternListByYear(string year)
        {
            try
            {
                List<StaffingPatternDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                // ReportingYear is compared as text through a parameter, so the year value is
                // never spliced into the SQL string.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // When year is null, an empty string is sent in its place. A parameter whose Value
                // is null is treated by SqlClient as not supplied and the server rejects the
                // command. The empty string then matches only rows whose ReportingYear is empty.
                // AddWithValue infers an nvarchar parameter from the string.
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    // An empty result leaves dbListObj null, as in the unfiltered list read.
                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternDbModel>();
                        while (sqlReader.Read())
                        {
                            // The mapping is identical to GetStaffingPatternList, so a column
                            // change in the table has to be applied to every copy of this block in
                            // the file.
                            dbListObj.Add(new StaffingPatternDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }

                // The connection is closed here and disposed again when the method exits.
                conn.Close();
                sqlQuery = null;
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Reads the Emr staffing rows for one year. The source is either the stored procedure
        /// REPORTS..sp_Doh_Chapter19 or the table rows whose HfHudCode is NULL. Only the nine
        /// staffing columns are mapped, so Id, HfHudCode, Draft, Version and the timestamp fields
        /// are not set by this method. The result is null when nothing is returned.
        /// </summary>
        public IEnumerable<StaffingPatternDbModel> GetEmrStaffingPatternListByYear(string year)
        {
            try
            {
                List<StaffingPatternDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // This is an exact, case-sensitive string comparison. Any other value of
                // _fetchDataSource, including "sp" or null, takes the table branch.
                if (_fetchDataSource == "SP")
                {
                    // With CommandType.Text, a batch that begins with a procedure name runs that
                    // procedure without EXEC. @ReportingYear is passed as its first positional
                    // argument. The procedure's result must expose the nine column names read
                    // below as string columns.
                    sqlQuery.Append("REPORTS..sp_Doh_Chapter19 @ReportingYear");
                }
                else
                {
                    sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                    // This is the complement of the other reads in this file: it keeps only rows
                    // where HfHudCode is NULL.
                    sqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // One parameter serves both branches. A null year is sent as an empty string, as
                // in the other year filters.
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // The timeout is 600 seconds, or ten minutes, instead of the default 30. A command
                // still running after that throws a SqlException, which is rethrown below.
                myCommand.CommandTimeout = 600;
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    
                    // Without rows the method returns null, whichever source was used.
                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternDbModel>();
                        while (sqlReader.Read())
                        {
                            // Only these nine fields are read, so the procedure's result needs no
                            // Id, HfHudCode, Draft or timestamp columns. GetString throws
                            // InvalidCastException if one of these columns comes back as a numeric
                            // type, and it throws on NULL, so each must be a non-null string.
                            dbListObj.Add(new StaffingPatternDbModel
                            {
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear"))
                            });
                        }
                    }
                }

                // The connection is closed explicitly and disposed when the method exits.
                conn.Close();
                sqlQuery = null;
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Looks up one row by Id, but only among rows that have an HfHudCode. It returns null when
        /// the Id does not exist or the row's HfHudCode is NULL.
        /// </summary>
        public StaffingPatternDbModel GetStaffingPatternById(int id)
        {
            try
            {
                // The variable starts as null, so a miss returns null. GetStaffingPatternByYear
                // and GetStaffingPatternByProfession start from a new model instead.
                StaffingPatternDbModel dbObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                // Because of the HfHudCode filter, an Id belonging to a row with a NULL HfHudCode
                // returns null here even though the row exists.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // AddWithValue infers an int parameter from the int argument.
                myCommand.Parameters.AddWithValue("@Id", id);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // Only the first row is read. Any further matching rows are discarded when
                        // the reader is disposed.
                        if (sqlReader.Read())
                        {
                            dbObj = new StaffingPatternDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                // The result is null unless a matching row was read.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Returns the first row found for the given ReportingYear among rows that have an
        /// HfHudCode. With no ORDER BY, which row comes first when several share a year is up to
        /// the server.
        /// </summary>
        public StaffingPatternDbModel GetStaffingPatternByYear(string year)
        {
            try
            {
                // The variable starts as a new, empty model, so when nothing matches the method
                // returns that default object and not null. Callers cannot detect a miss with a
                // null check and must inspect the fields instead.
                StaffingPatternDbModel dbObj = new StaffingPatternDbModel();
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // A null year is sent as an empty string, which matches only rows with an empty
                // ReportingYear.
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // A single Read replaces the default model with the first row. Other rows
                        // for the same year are ignored.
                        if (sqlReader.Read())
                        {
                            dbObj = new StaffingPatternDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                // The result is either the first matching row or the untouched default model.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Returns the first row matching both a ProfessionDesignation and a ReportingYear among
        /// rows that have an HfHudCode. When nothing matches it returns a default model, not null.
        /// </summary>
        public StaffingPatternDbModel GetStaffingPatternByProfession(string profession, string year)
        {
            try
            {
                // As in GetStaffingPatternByYear, a miss returns this empty model rather than
                // null.
                StaffingPatternDbModel dbObj = new StaffingPatternDbModel();
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPattern ");
                // Both filters are exact equality comparisons on text columns, and both values are
                // sent as parameters.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ProfessionDesignation = @ProfessionDesignation AND ReportingYear = @ReportingYear");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // Each argument is coalesced separately. For example, a null profession with year
                // "X" searches for an empty ProfessionDesignation in year "X".
                myCommand.Parameters.AddWithValue("@ProfessionDesignation", profession ?? string.Empty);
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // Only the first row is taken, and with no ORDER BY the choice among
                        // several matches is left to the server.
                        if (sqlReader.Read())
                        {
                            dbObj = new StaffingPatternDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Inserts one tbDohStaffingPattern row from the model and returns the Id the database
        /// generated for it. dbObj.Id is ignored and not updated.
        /// </summary>
        public int AddStaffingPattern(StaffingPatternDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                // The connection is opened before ExecuteScalar needs it and is disposed by the
                // using declaration on every exit path.
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("INSERT INTO REPORTS..tbDohStaffingPattern ");

                // Id is left out of the column list because the database generates it, as the
                // SCOPE_IDENTITY read below relies on. The column list and the VALUES list must
                // stay in the same order.
                sqlQuery.Append("(HfHudCode, ProfessionDesignation, SpecialtyBoardCertified, Fulltime40Permanent, Fulltime40Contractual, ParttimePermanent, ParttimeContractual, ActiveRotatingAffiliate, OutSourced, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");

                sqlQuery.Append("VALUES ");

                sqlQuery.Append("(@HfHudCode, @ProfessionDesignation, @SpecialtyBoardCertified, @Fulltime40Permanent, @Fulltime40Contractual, @ParttimePermanent, @ParttimeContractual, @ActiveRotatingAffiliate, @OutSourced, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY in the same batch returns the identity value created by this
                // INSERT in this scope. It excludes values from triggers or other sessions.
                sqlQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // Model values are passed as they are, with no null coalescing. A property that is
                // null rather than DBNull.Value leaves its parameter unsent, and the server
                // rejects the insert. A DateTime property left at default(DateTime) falls outside
                // the SQL datetime range that AddWithValue infers, and the call throws.
                myCommand.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                myCommand.Parameters.AddWithValue("@ProfessionDesignation", dbObj.ProfessionDesignation);
                myCommand.Parameters.AddWithValue("@SpecialtyBoardCertified", dbObj.SpecialtyBoardCertified);
                myCommand.Parameters.AddWithValue("@Fulltime40Permanent", dbObj.Fulltime40Permanent);
                myCommand.Parameters.AddWithValue("@Fulltime40Contractual", dbObj.Fulltime40Contractual);
                myCommand.Parameters.AddWithValue("@ParttimePermanent", dbObj.ParttimePermanent);
                myCommand.Parameters.AddWithValue("@ParttimeContractual", dbObj.ParttimeContractual);
                myCommand.Parameters.AddWithValue("@ActiveRotatingAffiliate", dbObj.ActiveRotatingAffiliate);
                myCommand.Parameters.AddWithValue("@OutSourced", dbObj.OutSourced);
                myCommand.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                myCommand.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                myCommand.Parameters.AddWithValue("@Draft", dbObj.Draft);
                myCommand.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                myCommand.Parameters.AddWithValue("@Version", dbObj.Version);
                myCommand.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT produces no result set, so ExecuteScalar returns the first column of
                // the SELECT, which is a decimal because SCOPE_IDENTITY is numeric.
                object newRecordId = myCommand.ExecuteScalar();

                conn.Close();
                // The decimal is converted through its string form; for example, 42 becomes "42"
                // and then 42. If no identity was produced, the value is DBNull, whose string is
                // empty, and int.Parse throws FormatException. A value above int.MaxValue throws
                // OverflowException.
                return int.Parse(newRecordId.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites all fifteen data columns of the row whose Id equals dbObj.Id, but only if
        /// that row has an HfHudCode. It returns dbObj.Id.
        /// </summary>
        public int UpdateStaffingPattern(StaffingPatternDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("UPDATE REPORTS..tbDohStaffingPattern ");
                // string.Format with no arguments and no braces returns its text unchanged. The
                // fragments are joined with no separator, which works because each ends in a
                // comma. The space that WHERE needs comes from the end of the InsertDateTime
                // fragment.
                sqlQuery.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sqlQuery.Append(string.Format("ProfessionDesignation = @ProfessionDesignation,"));
                sqlQuery.Append(string.Format("SpecialtyBoardCertified = @SpecialtyBoardCertified,"));
                sqlQuery.Append(string.Format("Fulltime40Permanent = @Fulltime40Permanent,"));
                sqlQuery.Append(string.Format("Fulltime40Contractual = @Fulltime40Contractual,"));
                sqlQuery.Append(string.Format("ParttimePermanent = @ParttimePermanent,"));
                sqlQuery.Append(string.Format("ParttimeContractual = @ParttimeContractual,"));
                sqlQuery.Append(string.Format("ActiveRotatingAffiliate = @ActiveRotatingAffiliate,"));
                sqlQuery.Append(string.Format("OutSourced = @OutSourced,"));
                sqlQuery.Append(string.Format("ReportingYear = @ReportingYear,"));
                sqlQuery.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sqlQuery.Append(string.Format("Draft = @Draft, "));
                sqlQuery.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sqlQuery.Append(string.Format("Version = @Version, "));
                sqlQuery.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Rows whose HfHudCode is NULL are never matched, so this method cannot update the
                // rows read by the Emr table branch.
                sqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND ID = @ID"));

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // All columns are set from the model, including InsertDateTime and HfHudCode. To
                // keep a value unchanged, the caller must carry the value it read earlier. The
                // same null and default(DateTime) rules as in AddStaffingPattern apply to every
                // parameter.
                myCommand.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                myCommand.Parameters.AddWithValue("@ProfessionDesignation", dbObj.ProfessionDesignation);
                myCommand.Parameters.AddWithValue("@SpecialtyBoardCertified", dbObj.SpecialtyBoardCertified);
                myCommand.Parameters.AddWithValue("@Fulltime40Permanent", dbObj.Fulltime40Permanent);
                myCommand.Parameters.AddWithValue("@Fulltime40Contractual", dbObj.Fulltime40Contractual);
                myCommand.Parameters.AddWithValue("@ParttimePermanent", dbObj.ParttimePermanent);
                myCommand.Parameters.AddWithValue("@ParttimeContractual", dbObj.ParttimeContractual);
                myCommand.Parameters.AddWithValue("@ActiveRotatingAffiliate", dbObj.ActiveRotatingAffiliate);
                myCommand.Parameters.AddWithValue("@OutSourced", dbObj.OutSourced);
                myCommand.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                myCommand.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                myCommand.Parameters.AddWithValue("@Draft", dbObj.Draft);
                myCommand.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                myCommand.Parameters.AddWithValue("@Version", dbObj.Version);
                myCommand.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @ID carries the key and is the only parameter used in the WHERE clause.
                myCommand.Parameters.AddWithValue("@ID", dbObj.Id);

                // ExecuteNonQuery reports the number of rows changed. That is 0 when the Id does
                // not exist or the row's HfHudCode is NULL.
                int rowsAffected = myCommand.ExecuteNonQuery();

                conn.Close();
                // The Id passed in is returned whatever count was reported, so a call that matched
                // no row returns the same value as one that updated a row.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every tbDohStaffingPatternOthers row that has an HfHudCode, mapped with the
        /// extra Parent column. It returns null when no row exists.
        /// </summary>
        public IEnumerable<StaffingPatternOthersDbModel> GetStaffingPatternOthersList()
        {
            try
            {
                List<StaffingPatternOthersDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // This table is read with the same pattern as tbDohStaffingPattern, including the
                // trailing space before the WHERE fragment.
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    // The list is allocated only when rows exist, so an empty table slice yields
                    // null.
                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternOthersDbModel>();
                        while (sqlReader.Read())
                        {
                            // Parent is read with GetString, so a NULL Parent throws, unlike
                            // HfHudCode, which goes through the indexer and ToString.
                            dbListObj.Add(new StaffingPatternOthersDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                Parent= sqlReader.GetString(sqlReader.GetOrdinal("Parent")),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }

                // The connection is closed here and disposed again on exit.
                conn.Close();
                sqlQuery = null;
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Same as GetStaffingPatternOthersList, restricted to one ReportingYear text value. It
        /// returns null when nothing matches.
        /// </summary>
        public IEnumerable<StaffingPatternOthersDbModel> GetStaffingPatternOthersListByYear(string year)
        {
            try
            {
                List<StaffingPatternOthersDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                // A null year is sent as an empty string so the parameter is always supplied.
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternOthersDbModel>();
                        while (sqlReader.Read())
                        {
                            // This mapping must stay in step with the other full Others mappings
                            // in this file.
                            dbListObj.Add(new StaffingPatternOthersDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                Parent = sqlReader.GetString(sqlReader.GetOrdinal("Parent")),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Works like GetEmrStaffingPatternListByYear, but against the procedure
        /// REPORTS..sp_Doh_Chapter20 or the tbDohStaffingPatternOthers rows with a NULL HfHudCode.
        /// It maps ten columns, including Parent, and returns null when nothing comes back.
        /// </summary>
        public IEnumerable<StaffingPatternOthersDbModel> GetEmrStaffingPatternOthersListByYear(string year)
        {
            try
            {
                List<StaffingPatternOthersDbModel> dbListObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // Only the exact string "SP" selects the stored procedure. Any other value reads
                // the table.
                if (_fetchDataSource == "SP")
                {
                    // The batch begins with the procedure name, so it runs without EXEC and takes
                    // @ReportingYear as its first argument. The procedure must return the ten
                    // column names read below as non-null string columns.
                    sqlQuery.Append("REPORTS..sp_Doh_Chapter20 @ReportingYear");
                }
                else
                {
                    sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                    // These are the rows with a NULL HfHudCode, the complement of what the other
                    // Others reads return.
                    sqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                myCommand.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // A 600-second limit, ten minutes, replaces the default 30 seconds for this
                // possibly long-running read.
                myCommand.CommandTimeout = 600;
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {

                    if (sqlReader.HasRows)
                    {
                        dbListObj = new List<StaffingPatternOthersDbModel>();
                        while (sqlReader.Read())
                        {
                            // Id, HfHudCode, Draft, Version and the timestamps are not read, so
                            // they hold whatever the model's construction gives them.
                            dbListObj.Add(new StaffingPatternOthersDbModel
                            {
                                Parent = sqlReader.GetString(sqlReader.GetOrdinal("Parent")),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear"))
                            });
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                // The result is null or a non-empty list.
                return dbListObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Looks up one tbDohStaffingPatternOthers row by Id among rows that have an HfHudCode. It
        /// returns null when there is no such row.
        /// </summary>
        public StaffingPatternOthersDbModel GetStaffingPatternOthersById(int id)
        {
            try
            {
                StaffingPatternOthersDbModel dbObj = null;
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                // An existing Id whose row has a NULL HfHudCode is filtered out and gives null.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand myCommand = new SqlCommand(sqlQuery.ToString(), conn);
                myCommand.Parameters.AddWithValue("@Id", id);
                using (SqlDataReader sqlReader = myCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // Only the first row is mapped. Any others are dropped when the reader is
                        // disposed.
                        if (sqlReader.Read())
                        {
                            dbObj = new StaffingPatternOthersDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                Parent = sqlReader.GetString(sqlReader.GetOrdinal("Parent")),
                                ProfessionDesignation = sqlReader.GetString(sqlReader.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = sqlReader.GetString(sqlReader.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = sqlReader.GetString(sqlReader.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = sqlReader.GetString(sqlReader.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = sqlReader.GetString(sqlReader.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = sqlReader.GetString(sqlReader.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = sqlReader.GetString(sqlReader.GetOrdinal("OutSourced")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("TransactionDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                conn.Close();
                sqlQuery = null;
                // The result is null on a miss, matching GetStaffingPatternById rather than the
                // by-year read.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
