/*
 * Reads and writes three discharge report tables in the REPORTS database: morbidity rows keyed by
 * ICD-10 code and reporting year, OPD consultation rows, and OPV visit-count rows. Each method
 * opens its own SqlConnection from the shared _connectionString, builds one SQL text in a
 * StringBuilder, runs it, and maps reader columns by name to a model. No state other than that
 * string and _fetchDataSource is shared between calls, so the calls can run in any order. Most
 * queries keep only rows with a non-NULL HfHudCode, while the two Emr methods read rows where
 * HfHudCode is NULL or call a stored procedure when _fetchDataSource is "SP". List methods return
 * null rather than an empty list when nothing matches, and the single-row methods differ on
 * whether a miss gives an empty object or null.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {

        #region DischargesMorbidity

        /// <summary>
        /// Returns the first morbidity row for an ICD-10 code in a reporting year, with all
        /// age-band and total counts kept as text. On a miss the caller gets the default object
        /// created below rather than null, so a null check never detects "not found"; a field such
        /// as Id left at its default has to be checked instead.
        /// </summary>
        public DischargesMorbidityDbModel GetDischargesMorbidityByIcdCode(string icdCode, string year)
        {
            // Every method in this file has the same shape: open the connection, build the text,
            // execute, map the rows, close, then return.
            try
            {
                // Returned unchanged when the query finds no row.
                DischargesMorbidityDbModel result = new DischargesMorbidityDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                // The using declaration above disposes the connection when the try block is left,
                // so it is released even when mapping throws before the Close call further down.
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                // The two-part name REPORTS..table resolves in the REPORTS database under the
                // default schema, so the query does not depend on the connection's initial
                // catalog.
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesMorbidity ");
                // Both filters are bound as parameters and compared for equality, not as a prefix,
                // so a three-character code and a longer subcode with the same start are different
                // keys.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND icd10code = @icdCode AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                // A null argument is bound as an empty string instead of failing as an unsupplied
                // parameter, so the query still runs and matches only rows whose value is ''.
                cmd.Parameters.AddWithValue("@icdCode", icdCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                // The reader is disposed at the end of this block, before the connection is
                // closed.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // HasRows is true only when the result has at least one row, and the Read
                    // below then succeeds on that first row.
                    if (reader.HasRows)
                    {
                        // Only the first row is read. Without an ORDER BY, the server decides
                        // which of several matching rows (for example one per HfHudCode) comes
                        // first.
                        if (reader.Read())
                        {
                            // Columns read through the indexer and ToString turn a NULL into "",
                            // while the typed getters throw on NULL. Id, ReportedDateTime, Draft,
                            // DraftDateTime, Version and InsertDateTime therefore must be non-NULL
                            // in any row this method returns.
                            result = new DischargesMorbidityDbModel()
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

                // Closes on the success path; on failure, disposal at the end of the enclosing
                // block closes the connection instead.
                conn.Close();
                sbQuery = null;

                // This is either the mapped first row or the untouched default object.
                return result;
            }
            catch (Exception err)
            {
                // Any failure propagates to the caller without being logged or wrapped, whether it
                // comes from opening the connection, a NULL in a typed column or a command
                // timeout.
                throw err;
            }
        }
        #endregion

        #region DischargesOPD

        /// <summary>
        /// Returns every OPD row that has an HfHudCode, across all reporting years, in whatever
        /// order the server yields them.
        /// </summary>
        public IEnumerable<DischargesOPDDbData> GetDischargesOPDList()
        {
            try
            {
                // Stays null when no qualifying row exists, so callers must test for null before
                // enumerating.
                List<DischargesOPDDbData> result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                // This filter excludes the NULL-HfHudCode rows that GetEmrDischargesOPDListByYear
                // reads.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The list is created only after HasRows confirms at least one row, which
                        // is why the empty case gives null and not an empty list.
                        result = new List<DischargesOPDDbData>();
                        while (reader.Read())
                        {
                            // OpdConsultations, Number, Icd10Code and Icd10Category use GetString,
                            // which throws on NULL or on a non-string column type. HfHudCode and
                            // ReportingYear use ToString and so read NULL as "".
                            result.Add(new DischargesOPDDbData()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                Icd10Category = reader.GetString(reader.GetOrdinal("Icd10Category")),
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
                sbQuery = null;

                // This is null or a list holding at least one element, never an empty list.
                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Uses the same mapping as GetDischargesOPDList but keeps only rows whose ReportingYear
        /// equals the given text, and it also returns null when nothing matches.
        /// </summary>
        public IEnumerable<DischargesOPDDbData> GetDischargesOPDListByYear(string year)
        {
            try
            {
                List<DischargesOPDDbData> result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                // A null year becomes '', which normally matches nothing and leaves the result
                // null.
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        result = new List<DischargesOPDDbData>();
                        while (reader.Read())
                        {
                            result.Add(new DischargesOPDDbData()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                Icd10Category = reader.GetString(reader.GetOrdinal("Icd10Category")),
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
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Produces the aggregate OPD figures for a year, either from a stored procedure or from
        /// rows stored without an HfHudCode. Only the four columns that both sources must supply
        /// are mapped, so Id, HfHudCode, Icd10Category, Draft and the timestamps keep their
        /// defaults in every returned item.
        /// </summary>
        public IEnumerable<DischargesOPDDbData> GetEmrDischargesOPDListByYear(string year)
        {
            try
            {
                List<DischargesOPDDbData> result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                // This is an exact, case-sensitive string comparison. Only "SP" selects the
                // procedure, and any other value, including null, uses the table query.
                if (_fetchDataSource == "SP")
                {
                    // The procedure receives @year positionally as its first argument. Its result
                    // set must expose OpdConsultations, Number, Icd10Code and ReportingYear by
                    // those names, or GetOrdinal throws IndexOutOfRangeException during mapping.
                    sbQuery.Append("EXEC REPORTS..sp_Doh_Chapter10 @year");
                }
                else
                {
                    sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                    // HfHudCode IS NULL selects exactly the rows that every other OPD query in
                    // this file filters out, so the two groups never overlap.
                    sbQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @year ");
                    // Number is read with GetString and so is held as text, and the cast gives a
                    // numeric sort. For example, "9", "100" and "25" come back as 100, 25, 9
                    // rather than in text order. A Number that is not a valid integer makes the
                    // whole query fail with a conversion error.
                    sbQuery.Append("ORDER BY CAST(Number AS INT) DESC");
                }

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                // One parameter serves both branches, because each text refers to @year once.
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);
                // Allows 600 seconds instead of SqlCommand's 30-second default, and the limit
                // applies whichever branch was built.
                cmd.CommandTimeout = 600;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        result = new List<DischargesOPDDbData>();
                        while (reader.Read())
                        {
                            // Rows are appended in read order, so the descending Number order from
                            // the table query is kept in the list.
                            result.Add(new DischargesOPDDbData()
                            {
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            });
                        }
                    }
                }

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Looks up one facility OPD row by its key. It returns null when the Id does not exist or
        /// belongs to a row whose HfHudCode is NULL.
        /// </summary>
        public DischargesOPDDbData GetDischargesOPDById(int id)
        {
            try
            {
                DischargesOPDDbData result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                // The id is an int, so the appended text is only digits and an optional sign. For
                // example, 42 gives Id = '42', which SQL Server converts to the column's numeric
                // type for the comparison.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = '" + id + "'");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Id is the table key, so at most one row is expected and only the first
                        // is read.
                        if (reader.Read())
                        {
                            result = new DischargesOPDDbData()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                Icd10Category = reader.GetString(reader.GetOrdinal("Icd10Category")),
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
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Returns the first facility OPD row for a year. Unlike GetDischargesOPDById, a miss
        /// yields the default object created below, not null.
        /// </summary>
        public DischargesOPDDbData GetDischargesOPDByYear(string year)
        {
            try
            {
                DischargesOPDDbData result = new DischargesOPDDbData();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The year usually holds many rows, and which one comes first is not fixed
                        // without an ORDER BY.
                        if (reader.Read())
                        {
                            result = new DischargesOPDDbData()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                Icd10Category = reader.GetString(reader.GetOrdinal("Icd10Category")),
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
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Looks up a facility OPD row by ICD-10 code and year. It has the same first-row and
        /// default-object-on-miss behaviour as GetDischargesOPDByYear.
        /// </summary>
        public DischargesOPDDbData GetDischargesOPDByIcdCode(string icdCode, string year)
        {
            try
            {
                DischargesOPDDbData result = new DischargesOPDDbData();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbdohDischargesOPD ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND Icd10Code = @icdCode AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                // Null code or year is bound as '' so that the command still executes.
                cmd.Parameters.AddWithValue("@icdCode", icdCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            result = new DischargesOPDDbData()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OpdConsultations = reader.GetString(reader.GetOrdinal("OpdConsultations")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                Icd10Code = reader.GetString(reader.GetOrdinal("Icd10Code")),
                                Icd10Category = reader.GetString(reader.GetOrdinal("Icd10Category")),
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
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Inserts one facility OPD row and returns the identity value that the database assigned.
        /// Any Id already set on dbObj is ignored.
        /// </summary>
        public int AddDischargesOPD(DischargesOPDDbData dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("INSERT INTO REPORTS..tbdohDischargesOPD ");
                // The column list and the VALUES list must stay in the same order, with eleven
                // entries each, or values land in the wrong columns.
                sbQuery.Append("(HfHudCode, OpdConsultations, Number, Icd10Code, Icd10Category, TransactionDateTime, ReportingYear, Draft, DraftDateTime, Version, InsertDateTime) ");
                sbQuery.Append("VALUES ");
                sbQuery.Append("(@HfHudCode, @OpdConsultations, @Number, @Icd10Code, @Icd10Category, @TransactionDateTime, @ReportingYear, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY gives the identity created by this INSERT in the current scope,
                // unaffected by identities that triggers create elsewhere. It is the single value
                // that ExecuteScalar returns.
                sbQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                // AddWithValue infers each SQL type from the .NET value. A null property is sent
                // as an unsupplied parameter, so the INSERT fails rather than storing NULL.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@OpdConsultations", dbObj.OpdConsultations);
                cmd.Parameters.AddWithValue("@Number", dbObj.Number);
                cmd.Parameters.AddWithValue("@Icd10Code", dbObj.Icd10Code);
                cmd.Parameters.AddWithValue("@Icd10Category", dbObj.Icd10Category);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The command's first column of the first row is the value produced by the
                // trailing SELECT.
                Object _result = cmd.ExecuteScalar();

                conn.Close();

                // SCOPE_IDENTITY arrives as a decimal and is converted through its text. For
                // example, 42m becomes "42" and then 42, while a value outside the int range makes
                // int.Parse throw OverflowException.
                return int.Parse(_result.ToString());
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Overwrites every listed column of the facility OPD row identified by dbObj.Id and
        /// returns that Id.
        /// </summary>
        public int UpdateDischargesOPD(DischargesOPDDbData dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("UPDATE REPORTS..tbdohDischargesOPD ");
                // string.Format with no arguments returns its text unchanged. The fragments are
                // joined with no space after most commas, which SQL accepts.
                sbQuery.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sbQuery.Append(string.Format("OpdConsultations = @OpdConsultations,"));
                sbQuery.Append(string.Format("Number = @Number,"));
                sbQuery.Append(string.Format("Icd10Code = @Icd10Code,"));
                sbQuery.Append(string.Format("Icd10Category = @Icd10Category,"));
                sbQuery.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sbQuery.Append(string.Format("ReportingYear = @ReportingYear,"));
                sbQuery.Append(string.Format("Draft = @Draft, "));
                sbQuery.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sbQuery.Append(string.Format("Version = @Version, "));
                sbQuery.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Rows whose HfHudCode is NULL are outside this WHERE clause, so the aggregate
                // rows read by GetEmrDischargesOPDListByYear are never changed here.
                sbQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND ID = @ID"));

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@OpdConsultations", dbObj.OpdConsultations);
                cmd.Parameters.AddWithValue("@Number", dbObj.Number);
                cmd.Parameters.AddWithValue("@Icd10Code", dbObj.Icd10Code);
                cmd.Parameters.AddWithValue("@Icd10Category", dbObj.Icd10Category);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                // InsertDateTime is also overwritten with the caller's value, so keeping the
                // original requires passing back the value from an earlier read.
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                cmd.Parameters.AddWithValue("@ID", dbObj.Id);

                int _result = cmd.ExecuteNonQuery();

                conn.Close();

                // The value returned is the caller's Id whether the statement changed one row or
                // none.
                return dbObj.Id;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region DischargesOPV
        /// <summary>
        /// Returns all facility OPV rows across every year, or null when there are none.
        /// </summary>
        public IEnumerable<DischargesOPVDbModel> GetDischargesOPVList()
        {
            try
            {
                List<DischargesOPVDbModel> result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesOPV ");
                // As with OPD, this filter leaves out the NULL-HfHudCode rows used by
                // GetEmrDischargesOPVByYear.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        result = new List<DischargesOPVDbModel>();
                        while (reader.Read())
                        {
                            // The nine count columns from NewPatient to PostNatal use GetString,
                            // so a NULL in any of them throws. ReportingYear uses ToString and
                            // reads NULL as "".
                            result.Add(new DischargesOPVDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NewPatient = reader.GetString(reader.GetOrdinal("NewPatient")),
                                ReVisit = reader.GetString(reader.GetOrdinal("ReVisit")),
                                Adult = reader.GetString(reader.GetOrdinal("Adult")),
                                Pediatric = reader.GetString(reader.GetOrdinal("Pediatric")),
                                AdultGeneralMedicine = reader.GetString(reader.GetOrdinal("AdultGeneralMedicine")),
                                SpecialtyNonSurgical = reader.GetString(reader.GetOrdinal("SpecialtyNonSurgical")),
                                Surgical = reader.GetString(reader.GetOrdinal("Surgical")),
                                Antenatal = reader.GetString(reader.GetOrdinal("Antenatal")),
                                PostNatal = reader.GetString(reader.GetOrdinal("PostNatal")),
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

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Uses the same OPV mapping restricted to one ReportingYear, and it gives null when
        /// nothing matches.
        /// </summary>
        public IEnumerable<DischargesOPVDbModel> GetDischargesOPVListByYear(string year)
        {
            try
            {
                List<DischargesOPVDbModel> result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesOPV ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                // A null year becomes '', which normally yields a null result.
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        result = new List<DischargesOPVDbModel>();
                        while (reader.Read())
                        {
                            result.Add(new DischargesOPVDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NewPatient = reader.GetString(reader.GetOrdinal("NewPatient")),
                                ReVisit = reader.GetString(reader.GetOrdinal("ReVisit")),
                                Adult = reader.GetString(reader.GetOrdinal("Adult")),
                                Pediatric = reader.GetString(reader.GetOrdinal("Pediatric")),
                                AdultGeneralMedicine = reader.GetString(reader.GetOrdinal("AdultGeneralMedicine")),
                                SpecialtyNonSurgical = reader.GetString(reader.GetOrdinal("SpecialtyNonSurgical")),
                                Surgical = reader.GetString(reader.GetOrdinal("Surgical")),
                                Antenatal = reader.GetString(reader.GetOrdinal("Antenatal")),
                                PostNatal = reader.GetString(reader.GetOrdinal("PostNatal")),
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

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Fetches one facility OPV row by key. It returns null when the Id is unknown or the row's
        /// HfHudCode is NULL.
        /// </summary>
        public DischargesOPVDbModel GetDischargesOPVById(int id)
        {
            try
            {
                DischargesOPVDbModel result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesOPV ");
                // The int id is formatted into a quoted literal, for example 7 gives Id = '7',
                // which the server converts for the comparison.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = '" + id + "'");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            result = new DischargesOPVDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NewPatient = reader.GetString(reader.GetOrdinal("NewPatient")),
                                ReVisit = reader.GetString(reader.GetOrdinal("ReVisit")),
                                Adult = reader.GetString(reader.GetOrdinal("Adult")),
                                Pediatric = reader.GetString(reader.GetOrdinal("Pediatric")),
                                AdultGeneralMedicine = reader.GetString(reader.GetOrdinal("AdultGeneralMedicine")),
                                SpecialtyNonSurgical = reader.GetString(reader.GetOrdinal("SpecialtyNonSurgical")),
                                Surgical = reader.GetString(reader.GetOrdinal("Surgical")),
                                Antenatal = reader.GetString(reader.GetOrdinal("Antenatal")),
                                PostNatal = reader.GetString(reader.GetOrdinal("PostNatal")),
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

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Returns the first facility OPV row for a year, or the default object created below when
        /// none exists. Which row is first is not fixed without an ORDER BY.
        /// </summary>
        public DischargesOPVDbModel GetDischargesOPVByYear(string year)
        {
            try
            {
                DischargesOPVDbModel result = new DischargesOPVDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesOPV ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @year");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            result = new DischargesOPVDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                NewPatient = reader.GetString(reader.GetOrdinal("NewPatient")),
                                ReVisit = reader.GetString(reader.GetOrdinal("ReVisit")),
                                Adult = reader.GetString(reader.GetOrdinal("Adult")),
                                Pediatric = reader.GetString(reader.GetOrdinal("Pediatric")),
                                AdultGeneralMedicine = reader.GetString(reader.GetOrdinal("AdultGeneralMedicine")),
                                SpecialtyNonSurgical = reader.GetString(reader.GetOrdinal("SpecialtyNonSurgical")),
                                Surgical = reader.GetString(reader.GetOrdinal("Surgical")),
                                Antenatal = reader.GetString(reader.GetOrdinal("Antenatal")),
                                PostNatal = reader.GetString(reader.GetOrdinal("PostNatal")),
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

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Returns the aggregate OPV figures for a year as one model, from the stored procedure or
        /// from a NULL-HfHudCode row. Unlike GetDischargesOPVByYear it returns null on a miss, and
        /// only the nine counts and ReportingYear are filled.
        /// </summary>
        public DischargesOPVDbModel GetEmrDischargesOPVByYear(string year)
        {
            try
            {
                DischargesOPVDbModel result = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();
                // Only the exact value "SP" selects the procedure, and every other value, null
                // included, reads the table.
                if(_fetchDataSource == "SP")
                {
                    // The procedure takes @year positionally and must return columns named
                    // NewPatient through PostNatal plus ReportingYear. Only its first row is used.
                    sbQuery.Append("EXEC REPORTS..sp_Doh_Chapter9 @year");
                }
                else
                {
                    sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesOPV ");
                    // No ORDER BY is given, so if a year has several NULL-HfHudCode rows, any one
                    // of them may be returned.
                    sbQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @year");
                }

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), conn);
                cmd.Parameters.AddWithValue("@year", year ?? string.Empty);
                // The 600-second limit covers both branches, compared with the 30-second default.
                cmd.CommandTimeout = 600;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Id, HfHudCode, Draft and the timestamps are not read from this
                            // source and stay at their defaults.
                            result = new DischargesOPVDbModel()
                            {
                                NewPatient = reader.GetString(reader.GetOrdinal("NewPatient")),
                                ReVisit = reader.GetString(reader.GetOrdinal("ReVisit")),
                                Adult = reader.GetString(reader.GetOrdinal("Adult")),
                                Pediatric = reader.GetString(reader.GetOrdinal("Pediatric")),
                                AdultGeneralMedicine = reader.GetString(reader.GetOrdinal("AdultGeneralMedicine")),
                                SpecialtyNonSurgical = reader.GetString(reader.GetOrdinal("SpecialtyNonSurgical")),
                                Surgical = reader.GetString(reader.GetOrdinal("Surgical")),
                                Antenatal = reader.GetString(reader.GetOrdinal("Antenatal")),
                                PostNatal = reader.GetString(reader.GetOrdinal("PostNatal")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            };
                        }
                    }
                }

                conn.Close();
                sbQuery = null;

                return result;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
