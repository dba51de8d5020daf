/*
 * Reads and writes rows of REPORTS..tbDohDischargesMorbidity, a table holding two kinds of rows
 * told apart by HfHudCode. Rows with a non-null HfHudCode are listed, listed by year, fetched by
 * Id, fetched as the first row of a year and updated. Rows with a null HfHudCode are read only by
 * GetEmrDischargesMorbidityListByYear, which can run a stored procedure instead when
 * _fetchDataSource says so. Every method opens its own SqlConnection from _connectionString,
 * builds its SQL in a StringBuilder and maps each result row into a DischargesMorbidityDbModel,
 * turning the text and count columns into strings. Any exception is passed back up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        //query for report format 1
        public IEnumerable<DischargesMorbidityDbModel> GetDischargesMorbidityList()
        {
            // Reads every row that has an HfHudCode, with no year filter and no ORDER BY, so the
            // list comes back in whatever order the server returns the rows.
            try
            {
                // Stays null unless the reader reports at least one row, so a caller gets null,
                // not an empty list, when nothing matches; callers must check for null before
                // enumerating.
                List<DischargesMorbidityDbModel> dbObjList = null;

                // The using declaration disposes the connection when the method exits by any path,
                // including an exception, so the explicit Close below is not the only thing that
                // releases it.
                using var conn = new SqlConnection(_connectionString);
                // A connection failure is raised here, before any SQL is built, and goes straight
                // to the catch block.
                conn.Open();

                StringBuilder queryStr = new StringBuilder();
                // The two-dot name means database REPORTS with that database's default schema, so
                // the query works even when the connection string's initial database is a
                // different one.
                queryStr.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                // Filtering out null HfHudCode keeps away the rows that only
                // GetEmrDischargesMorbidityListByYear reads; every format 1 read in this class
                // uses the same filter.
                queryStr.Append("WHERE HfHudCode IS NOT NULL");

                // No parameters are bound because the SQL text carries no caller values.
                SqlCommand command = new SqlCommand(queryStr.ToString(), conn);
                // The reader's using block ends before the connection is closed, so the reader is
                // always released first and the connection is never closed under an open reader.
                using (var reader = command.ExecuteReader())
                {
                    // The list is created only when there is data to put in it, which is what
                    // leaves dbObjList null for an empty result.
                    if (reader.HasRows)
                    {
                        dbObjList = new List<DischargesMorbidityDbModel>();

                        // Read moves to the next row and returns false after the last one, which
                        // ends the loop.
                        while (reader.Read())
                        {
                            // Text and count columns go through the indexer and ToString, so a
                            // database NULL in them becomes an empty string. Id, Version, Draft
                            // and the three date columns use typed getters, which throw on NULL,
                            // so those columns must be filled in every row this query returns. A
                            // column name missing from the result makes either kind of lookup
                            // throw.
                            dbObjList.Add(new DischargesMorbidityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                icd10desc = reader["icd10desc"].ToString(),
                                munder1 = reader["munder1"].ToString(),
                                funder1 = reader["funder1"].ToString(),
                                m1to4 = reader["m1to4"].ToString(),
                                f1to4 = reader["f1to4"].ToString(),
                                m5to9 = reader["m5to9"].ToString(),
                                f5to9 = reader["f5to9"].ToString(),
                                m10to14 = reader["m10to14"].ToString(),
                                f10to14 = reader["f10to14"].ToString(),
                                m15to19 = reader["m15to19"].ToString(),
                                f15to19 = reader["f15to19"].ToString(),
                                m20to24 = reader["m20to24"].ToString(),
                                f20to24 = reader["f20to24"].ToString(),
                                m25to29 = reader["m25to29"].ToString(),
                                f25to29 = reader["f25to29"].ToString(),
                                m30to34 = reader["m30to34"].ToString(),
                                f30to34 = reader["f30to34"].ToString(),
                                m35to39 = reader["m35to39"].ToString(),
                                f35to39 = reader["f35to39"].ToString(),
                                m40to44 = reader["m40to44"].ToString(),
                                f40to44 = reader["f40to44"].ToString(),
                                m45to49 = reader["m45to49"].ToString(),
                                f45to49 = reader["f45to49"].ToString(),
                                m50to54 = reader["m50to54"].ToString(),
                                f50to54 = reader["f50to54"].ToString(),
                                m55to59 = reader["m55to59"].ToString(),
                                f55to59 = reader["f55to59"].ToString(),
                                m60to64 = reader["m60to64"].ToString(),
                                f60to64 = reader["f60to64"].ToString(),
                                m65to69 = reader["m65to69"].ToString(),
                                f65to69 = reader["f65to69"].ToString(),
                                m70over = reader["m70over"].ToString(),
                                f70over = reader["f70over"].ToString(),
                                msubtotal = reader["msubtotal"].ToString(),
                                fsubtotal = reader["fsubtotal"].ToString(),
                                grandtotal = reader["grandtotal"].ToString(),
                                icd10code = reader["icd10code"].ToString(),
                                icd10category = reader["icd10category"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                                

                            });
                        }
                    }
                }

                // Closing here runs only on the success path; the using declaration covers the
                // exception path.
                conn.Close();
                // Clearing the builder only drops this local reference; the SQL text was already
                // copied into the command by ToString.
                queryStr = null;

                // Returns null when no row matched, otherwise one model per row in the order the
                // reader produced them.
                return dbObjList;
            }
            catch (Exception ex)
            {

                // Any failure while opening, reading or mapping leaves the method as an exception,
                // so a caller never receives a partly filled list.
                throw ex;
            }
        }

        //query for report format 1 filter by year
        public IEnumerable<DischargesMorbidityDbModel> GetDischargesMorbidityListByYear(string year)
        {
            // Same read and mapping as GetDischargesMorbidityList, but limited to one
            // ReportingYear; it too returns null rather than an empty list when nothing matches.
            try
            {
                List<DischargesMorbidityDbModel> dbObjList = null;

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder queryStr = new StringBuilder();
                queryStr.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                // The year is compared through a bound parameter, so its text is sent as data and
                // not spliced into the SQL string.
                queryStr.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(queryStr.ToString(), conn);
                // A null year is sent as an empty string, so the parameter always has a value and
                // the filter then matches only rows whose ReportingYear is stored as empty text.
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Created only once HasRows is true, so an unmatched year returns null
                        // here as well.
                        dbObjList = new List<DischargesMorbidityDbModel>();

                        while (reader.Read())
                        {
                            // This mapping repeats GetDischargesMorbidityList column for column; a
                            // change to the table or the model has to be made in every copy in
                            // this class.
                            dbObjList.Add(new DischargesMorbidityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                icd10desc = reader["icd10desc"].ToString(),
                                munder1 = reader["munder1"].ToString(),
                                funder1 = reader["funder1"].ToString(),
                                m1to4 = reader["m1to4"].ToString(),
                                f1to4 = reader["f1to4"].ToString(),
                                m5to9 = reader["m5to9"].ToString(),
                                f5to9 = reader["f5to9"].ToString(),
                                m10to14 = reader["m10to14"].ToString(),
                                f10to14 = reader["f10to14"].ToString(),
                                m15to19 = reader["m15to19"].ToString(),
                                f15to19 = reader["f15to19"].ToString(),
                                m20to24 = reader["m20to24"].ToString(),
                                f20to24 = reader["f20to24"].ToString(),
                                m25to29 = reader["m25to29"].ToString(),
                                f25to29 = reader["f25to29"].ToString(),
                                m30to34 = reader["m30to34"].ToString(),
                                f30to34 = reader["f30to34"].ToString(),
                                m35to39 = reader["m35to39"].ToString(),
                                f35to39 = reader["f35to39"].ToString(),
                                m40to44 = reader["m40to44"].ToString(),
                                f40to44 = reader["f40to44"].ToString(),
                                m45to49 = reader["m45to49"].ToString(),
                                f45to49 = reader["f45to49"].ToString(),
                                m50to54 = reader["m50to54"].ToString(),
                                f50to54 = reader["f50to54"].ToString(),
                                m55to59 = reader["m55to59"].ToString(),
                                f55to59 = reader["f55to59"].ToString(),
                                m60to64 = reader["m60to64"].ToString(),
                                f60to64 = reader["f60to64"].ToString(),
                                m65to69 = reader["m65to69"].ToString(),
                                f65to69 = reader["f65to69"].ToString(),
                                m70over = reader["m70over"].ToString(),
                                f70over = reader["f70over"].ToString(),
                                msubtotal = reader["msubtotal"].ToString(),
                                fsubtotal = reader["fsubtotal"].ToString(),
                                grandtotal = reader["grandtotal"].ToString(),
                                icd10code = reader["icd10code"].ToString(),
                                icd10category = reader["icd10category"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))


                            });
                        }
                    }
                }

                // Success-path close; the using declaration releases the connection on the other
                // exits.
                conn.Close();
                queryStr = null;

                // Null for a year with no rows, otherwise every row of that year in server order.
                return dbObjList;
            }
            catch (Exception ex)
            {

                // Errors go to the caller unchanged in kind, so no partial list leaves the method.
                throw ex;
            }
        }

        //query for report format 2 filter by year
        public IEnumerable<DischargesMorbidityDbModel> GetEmrDischargesMorbidityListByYear(string year)
        {
            // Reads one year's rows from the source chosen by _fetchDataSource and maps only the
            // descriptive and count columns, which is all the null-HfHudCode rows are used for
            // here.
            try
            {
                // Stays null when the chosen source returns no rows, the same contract as the
                // other list methods.
                List<DischargesMorbidityDbModel> dbObjList = null;
                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder queryStr = new StringBuilder();
                // Only the exact text "SP" selects the stored procedure; any other value,
                // including "sp" in lower case or null, falls back to the table query.
                if (_fetchDataSource == "SP")
                {
                    // The procedure gets the same @ReportingYear parameter bound below. Its result
                    // set must include every column named in the mapping, because the indexer
                    // throws on a missing name. Its row order is passed through as is.
                    queryStr.Append("EXEC REPORTS..sp_Doh_Chapter7 @ReportingYear");
                }
                else
                {
                    queryStr.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                    // This filter is the opposite of the other queries' HfHudCode filter, so the
                    // table branch never returns a row that the format 1 methods read.
                    queryStr.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear ");
                    // The cast makes the sort numeric. As text in descending order "9" would come
                    // before "10"; as INT, 10 comes first. A grandtotal that cannot convert to INT
                    // makes the whole query fail rather than skipping that row.
                    queryStr.Append("ORDER BY CAST(grandtotal AS INT) DESC");
                }

                SqlCommand command = new SqlCommand(queryStr.ToString(), conn);
                // Allows 600 seconds, ten minutes, instead of SqlCommand's default 30, for either
                // the procedure or the sorted select to finish.
                command.CommandTimeout = 600;
                // Bound after the text is chosen; both branches refer to @ReportingYear, so this
                // one binding serves either source, and a null year is sent as an empty string.
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Created only when the source returned rows, so an empty year yields
                        // null.
                        dbObjList = new List<DischargesMorbidityDbModel>();

                        while (reader.Read())
                        {
                            // Id, HfHudCode, the three dates, Draft and Version are not read, so
                            // they keep whatever the model starts with. For the same reason the
                            // stored procedure does not need to return those columns.
                            dbObjList.Add(new DischargesMorbidityDbModel
                            {
                                icd10desc = reader["icd10desc"].ToString(),
                                munder1 = reader["munder1"].ToString(),
                                funder1 = reader["funder1"].ToString(),
                                m1to4 = reader["m1to4"].ToString(),
                                f1to4 = reader["f1to4"].ToString(),
                                m5to9 = reader["m5to9"].ToString(),
                                f5to9 = reader["f5to9"].ToString(),
                                m10to14 = reader["m10to14"].ToString(),
                                f10to14 = reader["f10to14"].ToString(),
                                m15to19 = reader["m15to19"].ToString(),
                                f15to19 = reader["f15to19"].ToString(),
                                m20to24 = reader["m20to24"].ToString(),
                                f20to24 = reader["f20to24"].ToString(),
                                m25to29 = reader["m25to29"].ToString(),
                                f25to29 = reader["f25to29"].ToString(),
                                m30to34 = reader["m30to34"].ToString(),
                                f30to34 = reader["f30to34"].ToString(),
                                m35to39 = reader["m35to39"].ToString(),
                                f35to39 = reader["f35to39"].ToString(),
                                m40to44 = reader["m40to44"].ToString(),
                                f40to44 = reader["f40to44"].ToString(),
                                m45to49 = reader["m45to49"].ToString(),
                                f45to49 = reader["f45to49"].ToString(),
                                m50to54 = reader["m50to54"].ToString(),
                                f50to54 = reader["f50to54"].ToString(),
                                m55to59 = reader["m55to59"].ToString(),
                                f55to59 = reader["f55to59"].ToString(),
                                m60to64 = reader["m60to64"].ToString(),
                                f60to64 = reader["f60to64"].ToString(),
                                m65to69 = reader["m65to69"].ToString(),
                                f65to69 = reader["f65to69"].ToString(),
                                m70over = reader["m70over"].ToString(),
                                f70over = reader["f70over"].ToString(),
                                msubtotal = reader["msubtotal"].ToString(),
                                fsubtotal = reader["fsubtotal"].ToString(),
                                grandtotal = reader["grandtotal"].ToString(),
                                icd10code = reader["icd10code"].ToString(),
                                icd10category = reader["icd10category"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                            });
                        }
                    }
                }

                // Success-path close; the using declaration also disposes the connection if
                // reading throws.
                conn.Close();
                queryStr = null;

                // Null for no rows; otherwise the rows in grandtotal order for the table branch,
                // or in the procedure's order.
                return dbObjList;
            }
            catch (Exception ex)
            {

                // Timeouts from the ten-minute limit, cast failures and missing columns all reach
                // the caller as exceptions.
                throw ex;
            }
        }

        // insert report format 1
        public int AddDischargesMorbidity(DischargesMorbidityDbModel dbObj)
        {
            // Inserts one row built from dbObj and returns the identity value the server assigned
            // to it; dbObj.Id is ignored, because Id is not in the column list.
            try
            {
                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder insertQuery = new StringBuilder();
                insertQuery.Append("INSERT INTO REPORTS..tbDohDischargesMorbidity ");
                // The column list and the VALUES list must keep the same order, 45 entries each,
                // since SQL pairs them by position; each @name is then filled by name from the
                // Parameters collection.
                insertQuery.Append("(HfHudCode, icd10desc, munder1, funder1, m1to4, f1to4, m5to9, f5to9, m10to14, f10to14, m15to19, f15to19, m20to24, f20to24, m25to29, ");
                insertQuery.Append("f25to29, m30to34, f30to34, m35to39, f35to39, m40to44, f40to44, m45to49, f45to49, m50to54, f50to54, m55to59, f55to59, m60to64, f60to64, ");
                insertQuery.Append("m65to69, f65to69, m70over, f70over, msubtotal, fsubtotal, grandtotal, icd10code, icd10category, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                insertQuery.Append("VALUES ");
                insertQuery.Append("(@HfHudCode, @icd10desc, @munder1, @funder1, @m1to4, @f1to4, @m5to9, @f5to9, @m10to14, @f10to14, @m15to19, @f15to19, @m20to24, @f20to24, @m25to29, ");
                insertQuery.Append("@f25to29, @m30to34, @f30to34, @m35to39, @f35to39, @m40to44, @f40to44, @m45to49, @f45to49, @m50to54, @f50to54, @m55to59, @f55to59, @m60to64, @f60to64, ");
                insertQuery.Append("@m65to69, @f65to69, @m70over, @f70over, @msubtotal, @fsubtotal, @grandtotal, @icd10code, @icd10category, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Sent in the same batch as the INSERT, so SCOPE_IDENTITY reports the identity
                // created by that statement in this scope, and not one created by a trigger.
                insertQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand command = new SqlCommand(insertQuery.ToString(), conn);
                // AddWithValue infers each parameter's SQL type from the .NET value, so the
                // model's property types decide how the values reach the table.
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@icd10desc", dbObj.icd10desc);
                command.Parameters.AddWithValue("@munder1", dbObj.munder1);
                command.Parameters.AddWithValue("@funder1", dbObj.funder1);
                command.Parameters.AddWithValue("@m1to4", dbObj.m1to4);
                command.Parameters.AddWithValue("@f1to4", dbObj.f1to4);
                command.Parameters.AddWithValue("@m5to9", dbObj.m5to9);
                command.Parameters.AddWithValue("@f5to9", dbObj.f5to9);
                command.Parameters.AddWithValue("@m10to14", dbObj.m10to14);
                command.Parameters.AddWithValue("@f10to14", dbObj.f10to14);
                command.Parameters.AddWithValue("@m15to19", dbObj.m15to19);
                command.Parameters.AddWithValue("@f15to19", dbObj.f15to19);
                command.Parameters.AddWithValue("@m20to24", dbObj.m20to24);
                command.Parameters.AddWithValue("@f20to24", dbObj.f20to24);
                command.Parameters.AddWithValue("@m25to29", dbObj.m25to29);
                command.Parameters.AddWithValue("@f25to29", dbObj.f25to29);
                command.Parameters.AddWithValue("@m30to34", dbObj.m30to34);
                command.Parameters.AddWithValue("@f30to34", dbObj.f30to34);
                command.Parameters.AddWithValue("@m35to39", dbObj.m35to39);
                command.Parameters.AddWithValue("@f35to39", dbObj.f35to39);
                command.Parameters.AddWithValue("@m40to44", dbObj.m40to44);
                command.Parameters.AddWithValue("@f40to44", dbObj.f40to44);
                command.Parameters.AddWithValue("@m45to49", dbObj.m45to49);
                command.Parameters.AddWithValue("@f45to49", dbObj.f45to49);
                command.Parameters.AddWithValue("@m50to54", dbObj.m50to54);
                command.Parameters.AddWithValue("@f50to54", dbObj.f50to54);
                command.Parameters.AddWithValue("@m55to59", dbObj.m55to59);
                command.Parameters.AddWithValue("@f55to59", dbObj.f55to59);
                command.Parameters.AddWithValue("@m60to64", dbObj.m60to64);
                command.Parameters.AddWithValue("@f60to64", dbObj.f60to64);
                command.Parameters.AddWithValue("@m65to69", dbObj.m65to69);
                command.Parameters.AddWithValue("@f65to69", dbObj.f65to69);
                command.Parameters.AddWithValue("@m70over", dbObj.m70over);
                command.Parameters.AddWithValue("@f70over", dbObj.f70over);
                command.Parameters.AddWithValue("@msubtotal", dbObj.msubtotal);
                command.Parameters.AddWithValue("@fsubtotal", dbObj.fsubtotal);
                command.Parameters.AddWithValue("@grandtotal", dbObj.grandtotal);
                command.Parameters.AddWithValue("@icd10code", dbObj.icd10code);
                command.Parameters.AddWithValue("@icd10category", dbObj.icd10category);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);

                //other settings
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                // Draft, its date, Version and both timestamps are written exactly as the caller
                // set them; this method fills in none of them itself.
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar returns the first column of the first row, here the SCOPE_IDENTITY
                // value, which SQL Server hands back as a decimal.
                object insertedId = command.ExecuteScalar();
                conn.Close();

                // The decimal goes through text to an int, e.g. 42 becomes "42" and then 42; an
                // identity above Int32.MaxValue would make int.Parse throw an OverflowException,
                // which the catch passes on.
                return int.Parse(insertedId.ToString());
            }
            catch (Exception ex)
            {

                // An insert or parse failure reaches the caller, so no Id is returned for a row
                // that may or may not have been written.
                throw ex;
            }
        }

        public int UpdateDischargesMorbidity(DischargesMorbidityDbModel dbObj)
        {
            try
            {
                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder updateQuery = new StringBuilder();
                updateQuery.Append("UPDATE REPORTS..tbDohDischargesMorbidity ");
                updateQuery.Append($"SET HfHudCode = @HfHudCode,");
                updateQuery.Append($"icd10desc = @icd10desc,");
                updateQuery.Append($"munder1 = @munder1,");
                updateQuery.Append($"funder1 = @funder1,");
                updateQuery.Append($"m1to4 = @m1to4,");
                updateQuery.Append($"f1to4 = @f1to4,");
                updateQuery.Append($"m5to9 = @m5to9,");
                updateQuery.Append($"f5to9 = @f5to9,");
                updateQuery.Append($"m10to14 = @m10to14,");
                updateQuery.Append($"f10to14 = @f10to14,");
                updateQuery.Append($"m15to19 = @m15to19,");
                updateQuery.Append($"f15to19 = @f15to19,");
                updateQuery.Append($"m20to24 = @m20to24,");
                updateQuery.Append($"f20to24 = @f20to24,");
                updateQuery.Append($"m25to29 = @m25to29,");
                updateQuery.Append($"f25to29 = @f25to29,");
                updateQuery.Append($"m30to34 = @m30to34,");
                updateQuery.Append($"f30to34 = @f30to34,");
                updateQuery.Append($"m35to39 = @m35to39,");
                updateQuery.Append($"f35to39 = @f35to39,");
                updateQuery.Append($"m40to44 = @m40to44,");
                updateQuery.Append($"f40to44 = @f40to44,");
                updateQuery.Append($"m45to49 = @m45to49,");
                updateQuery.Append($"f45to49 = @f45to49,");
                updateQuery.Append($"m50to54 = @m50to54,");
                updateQuery.Append($"f50to54 = @f50to54,");
                updateQuery.Append($"m55to59 = @m55to59,");
                updateQuery.Append($"f55to59 = @f55to59,");
                updateQuery.Append($"m60to64 = @m60to64,");
                updateQuery.Append($"f60to64 = @f60to64,");
                updateQuery.Append($"m65to69 = @m65to69,");
                updateQuery.Append($"f65to69 = @f65to69,");
                updateQuery.Append($"m70over = @m70over,");
                updateQuery.Append($"f70over = @f70over,");
                updateQuery.Append($"msubtotal = @msubtotal,");
                updateQuery.Append($"fsubtotal = @fsubtotal,");
                updateQuery.Append($"grandtotal = @grandtotal,");
                updateQuery.Append($"icd10code = @icd10code,");
                updateQuery.Append($"icd10category = @icd10category,");
                updateQuery.Append($"ReportingYear = @ReportingYear, ");

                updateQuery.Append($"ReportedDateTime = @ReportedDateTime, ");
                updateQuery.Append($"Draft = @Draft, ");
                updateQuery.Append($"DraftDateTime = @DraftDateTime, ");
                updateQuery.Append($"Version = @Version, ");
                updateQuery.Append($"InsertDateTime = @InsertDateTime ");

                updateQuery.Append($"WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand command = new SqlCommand(updateQuery.ToString(), conn);
                command.Parameters.AddWithValue("@Id", dbObj.Id);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@icd10desc", dbObj.icd10desc);
                command.Parameters.AddWithValue("@munder1", dbObj.munder1);
                command.Parameters.AddWithValue("@funder1", dbObj.funder1);
                command.Parameters.AddWithValue("@m1to4", dbObj.m1to4);
                command.Parameters.AddWithValue("@f1to4", dbObj.f1to4);
                command.Parameters.AddWithValue("@m5to9", dbObj.m5to9);
                command.Parameters.AddWithValue("@f5to9", dbObj.f5to9);
                command.Parameters.AddWithValue("@m10to14", dbObj.m10to14);
                command.Parameters.AddWithValue("@f10to14", dbObj.f10to14);
                command.Parameters.AddWithValue("@m15to19", dbObj.m15to19);
                command.Parameters.AddWithValue("@f15to19", dbObj.f15to19);
                command.Parameters.AddWithValue("@m20to24", dbObj.m20to24);
                command.Parameters.AddWithValue("@f20to24", dbObj.f20to24);
                command.Parameters.AddWithValue("@m25to29", dbObj.m25to29);
                command.Parameters.AddWithValue("@f25to29", dbObj.f25to29);
                command.Parameters.AddWithValue("@m30to34", dbObj.m30to34);
                command.Parameters.AddWithValue("@f30to34", dbObj.f30to34);
                command.Parameters.AddWithValue("@m35to39", dbObj.m35to39);
                command.Parameters.AddWithValue("@f35to39", dbObj.f35to39);
                command.Parameters.AddWithValue("@m40to44", dbObj.m40to44);
                command.Parameters.AddWithValue("@f40to44", dbObj.f40to44);
                command.Parameters.AddWithValue("@m45to49", dbObj.m45to49);
                command.Parameters.AddWithValue("@f45to49", dbObj.f45to49);
                command.Parameters.AddWithValue("@m50to54", dbObj.m50to54);
                command.Parameters.AddWithValue("@f50to54", dbObj.f50to54);
                command.Parameters.AddWithValue("@m55to59", dbObj.m55to59);
                command.Parameters.AddWithValue("@f55to59", dbObj.f55to59);
                command.Parameters.AddWithValue("@m60to64", dbObj.m60to64);
                command.Parameters.AddWithValue("@f60to64", dbObj.f60to64);
                command.Parameters.AddWithValue("@m65to69", dbObj.m65to69);
                command.Parameters.AddWithValue("@f65to69", dbObj.f65to69);
                command.Parameters.AddWithValue("@m70over", dbObj.m70over);
                command.Parameters.AddWithValue("@f70over", dbObj.f70over);
                command.Parameters.AddWithValue("@msubtotal", dbObj.msubtotal);
                command.Parameters.AddWithValue("@fsubtotal", dbObj.fsubtotal);
                command.Parameters.AddWithValue("@grandtotal", dbObj.grandtotal);
                command.Parameters.AddWithValue("@icd10code", dbObj.icd10code);
                command.Parameters.AddWithValue("@icd10category", dbObj.icd10category);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);

                //other settings
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                int i = command.ExecuteNonQuery();
                conn.Close();

                return dbObj.Id;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        // retrieve single row based the Id
        public DischargesMorbidityDbModel GetDischargesMorbidityId(int id)
        {
            // Fetches the one row with the given Id among rows that have an HfHudCode, or returns
            // null when there is none.
            try
            {
                // Stays null unless a row is read, which is how callers learn the Id was not
                // found.
                DischargesMorbidityDbModel dbObj = null;

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder queryStr = new StringBuilder();
                queryStr.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                // The number is formatted into the SQL text in quotes, e.g. 42 gives Id = '42',
                // and SQL Server converts the quoted literal to Id's integer type for the
                // comparison.
                queryStr.Append($"WHERE HfHudCode IS NOT NULL AND Id = '{id}'");

                SqlCommand command = new SqlCommand(queryStr.ToString(), conn);
                using (var reader = command.ExecuteReader())
                {
                    // An empty result skips the block entirely and leaves dbObj null.
                    if (reader.HasRows)
                    {
                        // Only the first row is read; any further rows are left in the reader and
                        // dropped when it is disposed.
                        if (reader.Read())
                        {
                            // Same column handling as the list methods: NULL text becomes an empty
                            // string, while NULL in Id, Version, Draft or a date column throws.
                            dbObj = new DischargesMorbidityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                icd10desc = reader["icd10desc"].ToString(),
                                munder1 = reader["munder1"].ToString(),
                                funder1 = reader["funder1"].ToString(),
                                m1to4 = reader["m1to4"].ToString(),
                                f1to4 = reader["f1to4"].ToString(),
                                m5to9 = reader["m5to9"].ToString(),
                                f5to9 = reader["f5to9"].ToString(),
                                m10to14 = reader["m10to14"].ToString(),
                                f10to14 = reader["f10to14"].ToString(),
                                m15to19 = reader["m15to19"].ToString(),
                                f15to19 = reader["f15to19"].ToString(),
                                m20to24 = reader["m20to24"].ToString(),
                                f20to24 = reader["f20to24"].ToString(),
                                m25to29 = reader["m25to29"].ToString(),
                                f25to29 = reader["f25to29"].ToString(),
                                m30to34 = reader["m30to34"].ToString(),
                                f30to34 = reader["f30to34"].ToString(),
                                m35to39 = reader["m35to39"].ToString(),
                                f35to39 = reader["f35to39"].ToString(),
                                m40to44 = reader["m40to44"].ToString(),
                                f40to44 = reader["f40to44"].ToString(),
                                m45to49 = reader["m45to49"].ToString(),
                                f45to49 = reader["f45to49"].ToString(),
                                m50to54 = reader["m50to54"].ToString(),
                                f50to54 = reader["f50to54"].ToString(),
                                m55to59 = reader["m55to59"].ToString(),
                                f55to59 = reader["f55to59"].ToString(),
                                m60to64 = reader["m60to64"].ToString(),
                                f60to64 = reader["f60to64"].ToString(),
                                m65to69 = reader["m65to69"].ToString(),
                                f65to69 = reader["f65to69"].ToString(),
                                m70over = reader["m70over"].ToString(),
                                f70over = reader["f70over"].ToString(),
                                msubtotal = reader["msubtotal"].ToString(),
                                fsubtotal = reader["fsubtotal"].ToString(),
                                grandtotal = reader["grandtotal"].ToString(),
                                icd10code = reader["icd10code"].ToString(),
                                icd10category = reader["icd10category"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                // Success-path close; the using declaration handles the exception path.
                conn.Close();
                queryStr = null;

                // Null when no row with a non-null HfHudCode has this Id.
                return dbObj;
            }
            catch (Exception ex)
            {

                // Connection, conversion and mapping errors all reach the caller.
                throw ex;
            }
        }

        //retrive report format 1 by year
        public DischargesMorbidityDbModel GetDischargesMorbidityByYear(string year)
        {
            // Returns the first row found for one ReportingYear among rows with an HfHudCode.
            // Unlike the other single-row lookup, it returns a new empty model instead of null
            // when the year has no rows.
            try
            {
                // Starting from a new model rather than null is what makes an unmatched year
                // return an object with default values; callers cannot test for null to detect
                // that case.
                DischargesMorbidityDbModel dbObj = new DischargesMorbidityDbModel();

                using var conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder queryStr = new StringBuilder();
                queryStr.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                // Same filter as GetDischargesMorbidityListByYear, but only one row of the result
                // is used below.
                queryStr.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(queryStr.ToString(), conn);
                // A null year is sent as an empty string, so the parameter is always present when
                // the command runs.
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // With no ORDER BY, which of a year's rows comes first is up to the
                        // server; callers that need all rows of a year should use
                        // GetDischargesMorbidityListByYear.
                        if (reader.Read())
                        {
                            // Replaces the empty model created above, so the returned object
                            // carries the row's Id and all its columns.
                            dbObj = new DischargesMorbidityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                icd10desc = reader["icd10desc"].ToString(),
                                munder1 = reader["munder1"].ToString(),
                                funder1 = reader["funder1"].ToString(),
                                m1to4 = reader["m1to4"].ToString(),
                                f1to4 = reader["f1to4"].ToString(),
                                m5to9 = reader["m5to9"].ToString(),
                                f5to9 = reader["f5to9"].ToString(),
                                m10to14 = reader["m10to14"].ToString(),
                                f10to14 = reader["f10to14"].ToString(),
                                m15to19 = reader["m15to19"].ToString(),
                                f15to19 = reader["f15to19"].ToString(),
                                m20to24 = reader["m20to24"].ToString(),
                                f20to24 = reader["f20to24"].ToString(),
                                m25to29 = reader["m25to29"].ToString(),
                                f25to29 = reader["f25to29"].ToString(),
                                m30to34 = reader["m30to34"].ToString(),
                                f30to34 = reader["f30to34"].ToString(),
                                m35to39 = reader["m35to39"].ToString(),
                                f35to39 = reader["f35to39"].ToString(),
                                m40to44 = reader["m40to44"].ToString(),
                                f40to44 = reader["f40to44"].ToString(),
                                m45to49 = reader["m45to49"].ToString(),
                                f45to49 = reader["f45to49"].ToString(),
                                m50to54 = reader["m50to54"].ToString(),
                                f50to54 = reader["f50to54"].ToString(),
                                m55to59 = reader["m55to59"].ToString(),
                                f55to59 = reader["f55to59"].ToString(),
                                m60to64 = reader["m60to64"].ToString(),
                                f60to64 = reader["f60to64"].ToString(),
                                m65to69 = reader["m65to69"].ToString(),
                                f65to69 = reader["f65to69"].ToString(),
                                m70over = reader["m70over"].ToString(),
                                f70over = reader["f70over"].ToString(),
                                msubtotal = reader["msubtotal"].ToString(),
                                fsubtotal = reader["fsubtotal"].ToString(),
                                grandtotal = reader["grandtotal"].ToString(),
                                icd10code = reader["icd10code"].ToString(),
                                icd10category = reader["icd10category"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                // Success-path close; the using declaration covers early exits.
                conn.Close();
                queryStr = null;

                // Either the first matching row or the empty model from the start of the method,
                // never null.
                return dbObj;
            }
            catch (Exception ex)
            {

                // Errors reach the caller instead of the empty model, so a returned empty model
                // means no rows and not a failed read.
                throw ex;
            }
        }
    }
}
