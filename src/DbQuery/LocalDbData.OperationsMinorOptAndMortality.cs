/*
 * Reads and writes two tables in the REPORTS database: tbDohOperationsMinorOpt, which holds
 * per-operation-code counts, and tbDohOperationsMortalityDeaths, which holds per-icd10code values
 * spread over m and f age-band columns with subtotals and a grandtotal. Each table has two kinds
 * of rows. Rows with a null HfHudCode are read for a year by the Emr methods, or a stored
 * procedure is run in their place when _fetchDataSource is "SP". Every other method reads, inserts
 * or updates only rows with a non-null HfHudCode. Each call opens its own connection from
 * _connectionString, runs one command, maps columns by name onto a model and closes the
 * connection, so calls can come in any order. On no match, list readers and by-id readers return
 * null, while by-year and by-code readers return a fresh, unfilled model.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        /*Chapter18*/
        public IEnumerable<OperationsMinorOptDbModel> GetEmrOperationsMinorOptListByYear(string year)
        {
            // Returns the null-HfHudCode operation rows for one reporting year, or whatever the
            // chapter procedure yields for that year, as a fully built list.
            try
            {
                // Stays null unless the reader reports rows, so a year with nothing to show comes
                // back as null rather than as an empty list; callers must check for null before
                // enumerating.
                List<OperationsMinorOptDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                // Only the exact string "SP" selects the procedure, because C# string equality is
                // ordinal and case-sensitive; any other value, null included, reads the table
                // directly.
                if (_fetchDataSource == "SP")
                {
                    // CommandType stays Text, and a batch whose first statement is a procedure
                    // name runs it without EXEC, with @ReportingYear as its first positional
                    // argument. Its result must still supply OperationCode, SurgicalOperation,
                    // Number and ReportingYear, because GetOrdinal below throws
                    // IndexOutOfRangeException for a missing column.
                    strSQL.Append($"REPORTS..sp_Doh_Chapter18 @ReportingYear");
                }
                else
                {
                    strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                    // Restricting to HfHudCode IS NULL keeps these rows apart from the non-null
                    // rows that the by-id, by-year and by-code readers and the add and update
                    // methods work on.
                    strSQL.Append($"WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear ");
                    // The cast sorts numerically with the largest first, so Numbers 9, 120 and 35
                    // come back as 120, 35, 9. If the column held text, a plain text sort would
                    // instead place "9" ahead of "35" and "120".
                    strSQL.Append($"ORDER BY CAST(Number AS INT) DESC");
                }

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                // A null year is sent as an empty string, so it matches only rows whose
                // ReportingYear is empty; with none, the method returns null.
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Raises the limit from SqlCommand's 30-second default to 600 seconds, so the
                // procedure or sorted query may run up to ten minutes before a timeout
                // SqlException.
                comm.CommandTimeout = 600;
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        dbObj = new List<OperationsMinorOptDbModel>();

                        // Each row becomes one model, in the order the query or procedure returns
                        // them.
                        while (sdr.Read())
                        {
                            // The typed getters do no conversion and throw on NULL, so every
                            // returned row needs non-null OperationCode, SurgicalOperation and
                            // ReportingYear strings and an int Number. Id, HfHudCode and the date,
                            // draft and version fields keep the model's defaults.
                            dbObj.Add(new OperationsMinorOptDbModel
                            {
                                OperationCode = sdr.GetString(sdr.GetOrdinal("OperationCode")),
                                SurgicalOperation = sdr.GetString(sdr.GetOrdinal("SurgicalOperation")),                                
                                Number = sdr.GetInt32(sdr.GetOrdinal("Number")),                                
                                ReportingYear = sdr.GetString(sdr.GetOrdinal("ReportingYear")),
                            });
                        }
                    }
                }
                // Runs only on success; the using declaration still disposes the connection when
                // an exception leaves the try block.
                conn.Close();
                strSQL = null;

                // The list is fully read before the connection closes, so enumerating it later
                // needs no open connection.
                return dbObj;
            }
            catch (Exception ex)
            {

                // Nothing is logged or swallowed. Connection, SQL, mapping and conversion failures
                // all reach the caller as exceptions.
                throw ex;
            }
        }

        public OperationsMinorOptDbModel GetOperationsMinorOptById(int id)
        {
            // Loads one non-null-HfHudCode operation row by Id with all eleven columns mapped, and
            // returns null when none matches, including when the Id belongs to a row whose
            // HfHudCode is NULL.
            try
            {
                OperationsMinorOptDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                // The id is written into the SQL text as a quoted literal (id 42 gives Id = '42'),
                // and SQL Server converts that literal for the comparison with the Id column.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND Id = '{id}'");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // Only the first row is mapped; if several rows shared the Id, the rest
                        // would be ignored.
                        if (sdr.Read())
                        {
                            // HfHudCode cannot be NULL here because of the WHERE clause. The typed
                            // getters for the three date columns, Draft and Version throw
                            // SqlNullValueException on NULL, so those columns must hold values in
                            // the matched row.
                            dbObj = new OperationsMinorOptDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OperationCode = sdr.GetString(sdr.GetOrdinal("OperationCode")),
                                SurgicalOperation = sdr.GetString(sdr.GetOrdinal("SurgicalOperation")),
                                Number = sdr.GetInt32(sdr.GetOrdinal("Number")),
                                ReportingYear = sdr.GetString(sdr.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                // Null means no match, unlike GetOperationsMinorOptByYear and
                // GetOperationsMinorOptByOperCode, which return an empty model instead.
                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public OperationsMinorOptDbModel GetOperationsMinorOptByYear(string year)
        {
            // Returns one non-null-HfHudCode operation row for a year, fully mapped, or the
            // placeholder model below when the year has none.
            try
            {
                // Starts as a new model, so a year with no matching row returns an object holding
                // whatever the parameterless constructor sets rather than null.
                OperationsMinorOptDbModel dbObj = new OperationsMinorOptDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                // There is no ORDER BY, so when a year has several rows, the one mapped is
                // whichever the server returns first and the others are dropped. Use
                // GetEmrOperationsMinorOptListByYear-style list reading for all rows.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                // A null year becomes an empty string, which normally finds no row and so returns
                // the placeholder model.
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        if (sdr.Read())
                        {
                            dbObj = new OperationsMinorOptDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OperationCode = sdr.GetString(sdr.GetOrdinal("OperationCode")),
                                SurgicalOperation = sdr.GetString(sdr.GetOrdinal("SurgicalOperation")),
                                Number = sdr.GetInt32(sdr.GetOrdinal("Number")),
                                ReportingYear = sdr.GetString(sdr.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public OperationsMinorOptDbModel GetOperationsMinorOptByOperCode(string operationCode, string year)
        {
            // Finds the first non-null-HfHudCode row for a year whose OperationCode ends with the
            // given code, or returns an unfilled model when none does.
            try
            {
                // As in the by-year reader, an unmatched code and year returns this fresh model
                // rather than null.
                OperationsMinorOptDbModel dbObj = new OperationsMinorOptDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                // The pattern '%' + @OperationCode matches codes ending with the argument. For
                // example, "12" matches "12", "A12" and "3012" but not "120". Any % or _ inside
                // the argument acts as a wildcard, and with no ORDER BY the first matching row is
                // whichever the server returns.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND OperationCode LIKE '%' + @OperationCode AND ReportingYear = @ReportingYear");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                // A null code becomes an empty string, giving the pattern '%', which matches every
                // code for the year. SqlClient binds these parameters by name, so their order here
                // is irrelevant.
                comm.Parameters.AddWithValue("@OperationCode", operationCode ?? string.Empty);
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        if (sdr.Read())
                        {
                            dbObj = new OperationsMinorOptDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OperationCode = sdr.GetString(sdr.GetOrdinal("OperationCode")),
                                SurgicalOperation = sdr.GetString(sdr.GetOrdinal("SurgicalOperation")),
                                Number = sdr.GetInt32(sdr.GetOrdinal("Number")),
                                ReportingYear = sdr.GetString(sdr.GetOrdinal("ReportingYear")),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public int AddOperationsMinorOpt(OperationsMinorOptDbModel dbObj)
        {
            // Inserts one row from the model and returns the identity the database assigned to it;
            // the model's Id is not sent.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"INSERT INTO REPORTS..tbDohOperationsMinorOpt ");
                strSQL.Append($"(HfHudCode, OperationCode, SurgicalOperation, Number, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                strSQL.Append($"VALUES ");
                strSQL.Append($"(@HfHudCode, @OperationCode, @SurgicalOperation, @Number, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Running SELECT SCOPE_IDENTITY() in the same batch and session returns the
                // identity produced by this INSERT, not one produced by a trigger or by another
                // connection.
                strSQL.Append($"SELECT SCOPE_IDENTITY();");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                // AddWithValue with a null reference leaves the parameter without a value, and SQL
                // Server then rejects the command for a missing parameter. The string properties
                // must therefore be non-null, which also keeps the new row visible to the
                // HfHudCode IS NOT NULL readers.
                comm.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                comm.Parameters.AddWithValue("@OperationCode", dbObj.OperationCode);
                comm.Parameters.AddWithValue("@SurgicalOperation", dbObj.SurgicalOperation);
                comm.Parameters.AddWithValue("@Number", dbObj.Number);
                comm.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                // DateTime values go out as SQL datetime, which cannot hold DateTime.MinValue; an
                // unset date field makes the command throw, so the caller must set all three
                // dates.
                comm.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                comm.Parameters.AddWithValue("@Draft", dbObj.Draft);
                comm.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                comm.Parameters.AddWithValue("@Version", dbObj.Version);
                comm.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar yields the first column of the first row, which is the
                // SCOPE_IDENTITY value returned as a decimal.
                var result = comm.ExecuteScalar();
                conn.Close();
                // Converts through text. A decimal 57 prints as "57" and parses to 57, while a
                // value above int.MaxValue throws OverflowException. If SCOPE_IDENTITY were NULL,
                // the DBNull would print as an empty string and int.Parse would throw
                // FormatException.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                // A rejected insert, such as one failing a constraint, surfaces as a SqlException
                // and no id is returned.
                throw ex;
            }
        }

        public int UpdateOperationsMinorOpt(OperationsMinorOptDbModel dbObj)
        {
            // Overwrites every stored column of the non-null-HfHudCode row with the model's Id,
            // InsertDateTime included. The caller should pass a complete model, such as one loaded
            // by GetOperationsMinorOptById and then edited.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"UPDATE REPORTS..tbDohOperationsMinorOpt ");
                // Each SET piece relies on its own trailing comma or space. Adding a column means
                // keeping a comma after every assignment except the last one.
                strSQL.Append($"SET HfHudCode = @HfHudCode,");
                strSQL.Append($"OperationCode = @OperationCode,");
                strSQL.Append($"SurgicalOperation = @SurgicalOperation,");
                strSQL.Append($"Number = @Number,");
                strSQL.Append($"ReportingYear = @ReportingYear,");
                strSQL.Append($"TransactionDateTime = @TransactionDateTime,");
                strSQL.Append($"Draft = @Draft, ");
                strSQL.Append($"DraftDateTime = @DraftDateTime, ");
                strSQL.Append($"Version = @Version, ");
                strSQL.Append($"InsertDateTime = @InsertDateTime ");
                // A row whose stored HfHudCode is NULL is never changed, even when its Id matches.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                // Id only selects the row and is not among the assigned columns, so an update
                // cannot move a row to another Id.
                comm.Parameters.AddWithValue("@Id", dbObj.Id);
                comm.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                comm.Parameters.AddWithValue("@OperationCode", dbObj.OperationCode);
                comm.Parameters.AddWithValue("@SurgicalOperation", dbObj.SurgicalOperation);
                comm.Parameters.AddWithValue("@Number", dbObj.Number);
                comm.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                comm.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                comm.Parameters.AddWithValue("@Draft", dbObj.Draft);
                comm.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                // Version and Draft are stored exactly as given; nothing here increments Version
                // or compares it with the stored value.
                comm.Parameters.AddWithValue("@Version", dbObj.Version);
                comm.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The affected-row count is not checked, so an Id that matches nothing changes
                // zero rows without raising an error.
                var result = comm.ExecuteNonQuery();
                conn.Close();
                // Returns the caller's Id either way. For example, a model with Id 15 returns 15
                // whether or not row 15 was found.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /*Chapter15*/
        public IEnumerable<OperationsMortalityDeathsDbModel> GetOperationsMortalityDeathsList()
        {
            // Reads every non-null-HfHudCode mortality row across all reporting years, in server
            // order, and returns null when there are none.
            try
            {
                List<OperationsMortalityDeathsDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                strSQL.Append($"WHERE HfHudCode IS NOT NULL");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // Created only when rows exist, so an empty table yields null rather than
                        // an empty list.
                        dbObj = new List<OperationsMortalityDeathsDbModel>();

                        while (sdr.Read())
                        {
                            // Age-band, subtotal and grandtotal columns are read through the
                            // indexer and ToString, so a NULL becomes an empty string instead of
                            // throwing, and the subtotals and grandtotal are taken as stored
                            // rather than summed here. The date, Draft and Version getters still
                            // throw on NULL.
                            dbObj.Add(new OperationsMortalityDeathsDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                icd10desc = sdr["icd10desc"].ToString(),
                                munder1 = sdr["munder1"].ToString(),
                                funder1 = sdr["funder1"].ToString(),
                                m1to4 = sdr["m1to4"].ToString(),
                                f1to4 = sdr["f1to4"].ToString(),
                                m5to9 = sdr["m5to9"].ToString(),
                                f5to9 = sdr["f5to9"].ToString(),
                                m10to14 = sdr["m10to14"].ToString(),
                                f10to14 = sdr["f10to14"].ToString(),
                                m15to19 = sdr["m15to19"].ToString(),
                                f15to19 = sdr["f15to19"].ToString(),
                                m20to24 = sdr["m20to24"].ToString(),
                                f20to24 = sdr["f20to24"].ToString(),
                                m25to29 = sdr["m25to29"].ToString(),
                                f25to29 = sdr["f25to29"].ToString(),
                                m30to34 = sdr["m30to34"].ToString(),
                                f30to34 = sdr["f30to34"].ToString(),
                                m35to39 = sdr["m35to39"].ToString(),
                                f35to39 = sdr["f35to39"].ToString(),
                                m40to44 = sdr["m40to44"].ToString(),
                                f40to44 = sdr["f40to44"].ToString(),
                                m45to49 = sdr["m45to49"].ToString(),
                                f45to49 = sdr["f45to49"].ToString(),
                                m50to54 = sdr["m50to54"].ToString(),
                                f50to54 = sdr["f50to54"].ToString(),
                                m55to59 = sdr["m55to59"].ToString(),
                                f55to59 = sdr["f55to59"].ToString(),
                                m60to64 = sdr["m60to64"].ToString(),
                                f60to64 = sdr["f60to64"].ToString(),
                                m65to69 = sdr["m65to69"].ToString(),
                                f65to69 = sdr["f65to69"].ToString(),
                                m70over = sdr["m70over"].ToString(),
                                f70over = sdr["f70over"].ToString(),
                                msubtotal = sdr["msubtotal"].ToString(),
                                fsubtotal = sdr["fsubtotal"].ToString(),
                                grandtotal = sdr["grandtotal"].ToString(),
                                icd10code = sdr["icd10code"].ToString(),
                                icd10category = sdr["icd10category"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                // The list is complete before the connection closes, so callers may enumerate it
                // at any time.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IEnumerable<OperationsMortalityDeathsDbModel> GetOperationsMortalityDeathsListByYear(string year)//Return IEnumerable
        {
            // Same mapping as the all-years list, restricted to one ReportingYear; a null year is
            // sent as an empty string.
            try
            {
                List<OperationsMortalityDeathsDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                // There is no ORDER BY, unlike the Emr reader, so row order is whatever the server
                // returns.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        dbObj = new List<OperationsMortalityDeathsDbModel>();

                        while (sdr.Read())
                        {
                            dbObj.Add(new OperationsMortalityDeathsDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                icd10desc = sdr["icd10desc"].ToString(),
                                munder1 = sdr["munder1"].ToString(),
                                funder1 = sdr["funder1"].ToString(),
                                m1to4 = sdr["m1to4"].ToString(),
                                f1to4 = sdr["f1to4"].ToString(),
                                m5to9 = sdr["m5to9"].ToString(),
                                f5to9 = sdr["f5to9"].ToString(),
                                m10to14 = sdr["m10to14"].ToString(),
                                f10to14 = sdr["f10to14"].ToString(),
                                m15to19 = sdr["m15to19"].ToString(),
                                f15to19 = sdr["f15to19"].ToString(),
                                m20to24 = sdr["m20to24"].ToString(),
                                f20to24 = sdr["f20to24"].ToString(),
                                m25to29 = sdr["m25to29"].ToString(),
                                f25to29 = sdr["f25to29"].ToString(),
                                m30to34 = sdr["m30to34"].ToString(),
                                f30to34 = sdr["f30to34"].ToString(),
                                m35to39 = sdr["m35to39"].ToString(),
                                f35to39 = sdr["f35to39"].ToString(),
                                m40to44 = sdr["m40to44"].ToString(),
                                f40to44 = sdr["f40to44"].ToString(),
                                m45to49 = sdr["m45to49"].ToString(),
                                f45to49 = sdr["f45to49"].ToString(),
                                m50to54 = sdr["m50to54"].ToString(),
                                f50to54 = sdr["f50to54"].ToString(),
                                m55to59 = sdr["m55to59"].ToString(),
                                f55to59 = sdr["f55to59"].ToString(),
                                m60to64 = sdr["m60to64"].ToString(),
                                f60to64 = sdr["f60to64"].ToString(),
                                m65to69 = sdr["m65to69"].ToString(),
                                f65to69 = sdr["f65to69"].ToString(),
                                m70over = sdr["m70over"].ToString(),
                                f70over = sdr["f70over"].ToString(),
                                msubtotal = sdr["msubtotal"].ToString(),
                                fsubtotal = sdr["fsubtotal"].ToString(),
                                grandtotal = sdr["grandtotal"].ToString(),
                                icd10code = sdr["icd10code"].ToString(),
                                icd10category = sdr["icd10category"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public IEnumerable<OperationsMortalityDeathsDbModel> GetEmrOperationsMortalityDeathsListByYear(string year)//Return IEnumerable
        {
            // Returns the null-HfHudCode mortality rows for a year, or the chapter procedure's
            // rows, sorted by grandtotal in the table case; returns null when there are none.
            try
            {
                List<OperationsMortalityDeathsDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder strSQL = new StringBuilder();
                // Uses the same "SP" switch as the minor-operation reader. In both branches the
                // result must expose every column named in the mapping below, or the indexer
                // throws IndexOutOfRangeException.
                if (_fetchDataSource == "SP")
                {
                    // Runs the procedure with the year as its only positional argument. The ORDER
                    // BY in the other branch does not apply, so the procedure sets its own row
                    // order.
                    strSQL.Append($"REPORTS..sp_Doh_Chapter15 @ReportingYear");
                }
                else
                {
                    strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                    strSQL.Append($"WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear ");
                    // The cast sorts grandtotal numerically with the largest first, so stored
                    // values "9", "120" and "35" return as 120, 35, 9, where a text sort would
                    // give 9, 35, 120. A matching row whose grandtotal cannot convert to INT makes
                    // the query fail with a SqlException.
                    strSQL.Append($"ORDER BY CAST(grandtotal AS INT) DESC");
                }
                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Ten minutes, matching the minor-operation reader, to allow for the procedure or
                // the sort.
                comm.CommandTimeout = 600;
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        dbObj = new List<OperationsMortalityDeathsDbModel>();

                        while (sdr.Read())
                        {
                            // Only the description, age-band, total, code, category and year
                            // columns are mapped. Id, HfHudCode and the date, draft and version
                            // fields keep the model's defaults, and a NULL in any mapped column
                            // becomes an empty string.
                            dbObj.Add(new OperationsMortalityDeathsDbModel
                            {
                                icd10desc=sdr["icd10desc"].ToString(),
                                munder1 = sdr["munder1"].ToString(),
                                funder1 = sdr["funder1"].ToString(),
                                m1to4 = sdr["m1to4"].ToString(),
                                f1to4 = sdr["f1to4"].ToString(),
                                m5to9 = sdr["m5to9"].ToString(),
                                f5to9 = sdr["f5to9"].ToString(),
                                m10to14 = sdr["m10to14"].ToString(),
                                f10to14 = sdr["f10to14"].ToString(),
                                m15to19 = sdr["m15to19"].ToString(),
                                f15to19 = sdr["f15to19"].ToString(),
                                m20to24 = sdr["m20to24"].ToString(),
                                f20to24 = sdr["f20to24"].ToString(),
                                m25to29 = sdr["m25to29"].ToString(),
                                f25to29 = sdr["f25to29"].ToString(),
                                m30to34 = sdr["m30to34"].ToString(),
                                f30to34 = sdr["f30to34"].ToString(),
                                m35to39 = sdr["m35to39"].ToString(),
                                f35to39 = sdr["f35to39"].ToString(),
                                m40to44 = sdr["m40to44"].ToString(),
                                f40to44 = sdr["f40to44"].ToString(),
                                m45to49 = sdr["m45to49"].ToString(),
                                f45to49 = sdr["f45to49"].ToString(),
                                m50to54 = sdr["m50to54"].ToString(),
                                f50to54 = sdr["f50to54"].ToString(),
                                m55to59 = sdr["m55to59"].ToString(),
                                f55to59 = sdr["f55to59"].ToString(),
                                m60to64 = sdr["m60to64"].ToString(),
                                f60to64 = sdr["f60to64"].ToString(),
                                m65to69 = sdr["m65to69"].ToString(),
                                f65to69 = sdr["f65to69"].ToString(),
                                m70over = sdr["m70over"].ToString(),
                                f70over = sdr["f70over"].ToString(),
                                msubtotal = sdr["msubtotal"].ToString(),
                                fsubtotal = sdr["fsubtotal"].ToString(),
                                grandtotal = sdr["grandtotal"].ToString(),
                                icd10code = sdr["icd10code"].ToString(),
                                icd10category = sdr["icd10category"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                            });
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsById(int id)
        {
            // Loads one non-null-HfHudCode mortality row by Id with every column mapped, or
            // returns null when none matches.
            try
            {
                OperationsMortalityDeathsDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                // As in the minor-operation lookup, the id is embedded as a quoted literal, and
                // rows whose HfHudCode is NULL are never matched.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND Id = '{id}'");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // If several rows shared the Id, only the first the server returns would
                        // be mapped.
                        if (sdr.Read())
                        {
                            dbObj = new OperationsMortalityDeathsDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                icd10desc = sdr["icd10desc"].ToString(),
                                munder1 = sdr["munder1"].ToString(),
                                funder1 = sdr["funder1"].ToString(),
                                m1to4 = sdr["m1to4"].ToString(),
                                f1to4 = sdr["f1to4"].ToString(),
                                m5to9 = sdr["m5to9"].ToString(),
                                f5to9 = sdr["f5to9"].ToString(),
                                m10to14 = sdr["m10to14"].ToString(),
                                f10to14 = sdr["f10to14"].ToString(),
                                m15to19 = sdr["m15to19"].ToString(),
                                f15to19 = sdr["f15to19"].ToString(),
                                m20to24 = sdr["m20to24"].ToString(),
                                f20to24 = sdr["f20to24"].ToString(),
                                m25to29 = sdr["m25to29"].ToString(),
                                f25to29 = sdr["f25to29"].ToString(),
                                m30to34 = sdr["m30to34"].ToString(),
                                f30to34 = sdr["f30to34"].ToString(),
                                m35to39 = sdr["m35to39"].ToString(),
                                f35to39 = sdr["f35to39"].ToString(),
                                m40to44 = sdr["m40to44"].ToString(),
                                f40to44 = sdr["f40to44"].ToString(),
                                m45to49 = sdr["m45to49"].ToString(),
                                f45to49 = sdr["f45to49"].ToString(),
                                m50to54 = sdr["m50to54"].ToString(),
                                f50to54 = sdr["f50to54"].ToString(),
                                m55to59 = sdr["m55to59"].ToString(),
                                f55to59 = sdr["f55to59"].ToString(),
                                m60to64 = sdr["m60to64"].ToString(),
                                f60to64 = sdr["f60to64"].ToString(),
                                m65to69 = sdr["m65to69"].ToString(),
                                f65to69 = sdr["f65to69"].ToString(),
                                m70over = sdr["m70over"].ToString(),
                                f70over = sdr["f70over"].ToString(),
                                msubtotal = sdr["msubtotal"].ToString(),
                                fsubtotal = sdr["fsubtotal"].ToString(),
                                grandtotal = sdr["grandtotal"].ToString(),
                                icd10code = sdr["icd10code"].ToString(),
                                icd10category = sdr["icd10category"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                // Null signals no match, unlike GetOperationsMortalityDeathsByYear, which returns
                // an empty model.
                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsByYear(string year)
        {
            // Returns a single mortality row for a year: the first non-null-HfHudCode row the
            // server returns, fully mapped.
            try
            {
                // Starts as a fresh model, so a year with no row returns this object rather than
                // null.
                OperationsMortalityDeathsDbModel dbObj = new OperationsMortalityDeathsDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder strSQL = new StringBuilder();
                strSQL.Append($"SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                // Without ORDER BY, the row chosen among several for the year is whichever comes
                // first from the server. GetOperationsMortalityDeathsListByYear returns them all.
                strSQL.Append($"WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand comm = new SqlCommand(strSQL.ToString(), conn);
                comm.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader sdr = comm.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // Reading once maps only the first row; any further rows for the year are
                        // left unread and discarded when the reader is disposed.
                        if (sdr.Read())
                        {
                            dbObj = new OperationsMortalityDeathsDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                icd10desc = sdr["icd10desc"].ToString(),
                                munder1 = sdr["munder1"].ToString(),
                                funder1 = sdr["funder1"].ToString(),
                                m1to4 = sdr["m1to4"].ToString(),
                                f1to4 = sdr["f1to4"].ToString(),
                                m5to9 = sdr["m5to9"].ToString(),
                                f5to9 = sdr["f5to9"].ToString(),
                                m10to14 = sdr["m10to14"].ToString(),
                                f10to14 = sdr["f10to14"].ToString(),
                                m15to19 = sdr["m15to19"].ToString(),
                                f15to19 = sdr["f15to19"].ToString(),
                                m20to24 = sdr["m20to24"].ToString(),
                                f20to24 = sdr["f20to24"].ToString(),
                                m25to29 = sdr["m25to29"].ToString(),
                                f25to29 = sdr["f25to29"].ToString(),
                                m30to34 = sdr["m30to34"].ToString(),
                                f30to34 = sdr["f30to34"].ToString(),
                                m35to39 = sdr["m35to39"].ToString(),
                                f35to39 = sdr["f35to39"].ToString(),
                                m40to44 = sdr["m40to44"].ToString(),
                                f40to44 = sdr["f40to44"].ToString(),
                                m45to49 = sdr["m45to49"].ToString(),
                                f45to49 = sdr["f45to49"].ToString(),
                                m50to54 = sdr["m50to54"].ToString(),
                                f50to54 = sdr["f50to54"].ToString(),
                                m55to59 = sdr["m55to59"].ToString(),
                                f55to59 = sdr["f55to59"].ToString(),
                                m60to64 = sdr["m60to64"].ToString(),
                                f60to64 = sdr["f60to64"].ToString(),
                                m65to69 = sdr["m65to69"].ToString(),
                                f65to69 = sdr["f65to69"].ToString(),
                                m70over = sdr["m70over"].ToString(),
                                f70over = sdr["f70over"].ToString(),
                                msubtotal = sdr["msubtotal"].ToString(),
                                fsubtotal = sdr["fsubtotal"].ToString(),
                                grandtotal = sdr["grandtotal"].ToString(),
                                icd10code = sdr["icd10code"].ToString(),
                                icd10category = sdr["icd10category"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                TransactionDateTime = sdr.GetDateTime(sdr.GetOrdinal("TransactionDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                conn.Close();
                strSQL = null;

                // The caller receives either the mapped first row or the unfilled model created at
                // the start, never null.
                return dbObj;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
