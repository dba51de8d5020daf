/*
 * Reads and writes two reporting tables in the REPORTS database as one part of the partial
 * LocalDbData class: tbDohDischargesER and tbDohDischargesEV. Every method opens its own
 * SqlConnection from the shared _connectionString field and builds its SQL in a StringBuilder.
 * Inputs, where a method takes any, are bound as named parameters, and the connection is closed
 * before the method returns, so no connection outlives a call. The plain getters, adds and updates
 * work only on rows whose HfHudCode is not null. The Emr getters read rows whose HfHudCode is
 * null, or run a stored procedure when the shared _fetchDataSource field equals "SP". Callers add
 * a row first to get its identity Id, then pass that Id back on the model to the update method.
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
        #region DischargesERDbModel
        /// <summary>
        /// Returns every ER row for the year whose HfHudCode is set, with all twelve fields mapped.
        /// When no row matches it returns null rather than an empty list, so callers must check for
        /// null before enumerating.
        /// </summary>
        public IEnumerable<DischargesERDbModel> GetDischargesERListByYear(string year)
        {
            try
            {
                // Stays null unless the reader reports rows; this is how the empty case reaches
                // the caller.
                List<DischargesERDbModel> objList = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                // The using declaration disposes the connection at the end of the method,
                // including when an exception leaves the try block early.
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                // The double dot names the REPORTS database with the default schema, so the query
                // reaches that table whichever database the connection string opens.
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                // The HfHudCode IS NOT NULL filter keeps these rows apart from the ones
                // GetEmrDischargesERListByYear reads, which have a null HfHudCode.
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                // A null year is sent as an empty string, so the query then matches only rows
                // whose ReportingYear equals the empty string.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    // The list is created only inside this check, which keeps the result null when
                    // the query finds nothing.
                    if (rdr.HasRows)
                    {
                        objList = new List<DischargesERDbModel>();
                        while (rdr.Read())
                        {
                            // GetString, GetDateTime, GetBoolean and GetInt32 throw on a database
                            // NULL or a column of another type, so each of those columns must hold
                            // a matching non-null value in every row. HfHudCode and ReportingYear
                            // instead go through the indexer and ToString, which turns a NULL into
                            // an empty string and any other type into its text.
                            objList.Add(new DischargesERDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                ErConsultations = rdr.GetString(rdr.GetOrdinal("ErConsultations")),
                                Number = rdr.GetString(rdr.GetOrdinal("Number")),
                                Icd10Code = rdr.GetString(rdr.GetOrdinal("Icd10Code")),
                                Icd10Category = rdr.GetString(rdr.GetOrdinal("Icd10Category")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }    
                }
                // Closing here returns the connection to the pool before the result is handed
                // back; the later dispose finds it already closed and does nothing more.
                cnn.Close();
                sbSqlQuery = null;

                return objList;
            }
            catch (Exception ex)
            {
                // The caught exception is rethrown as is, with no logging or wrapping, so
                // SqlException and reader cast errors reach the caller with their original type.
                // Every method below ends with the same catch.
                throw ex;
            }
        }

        /// <summary>
        /// Reads the year's ER rows that carry no HfHudCode, or the result of sp_Doh_Chapter11 when
        /// _fetchDataSource is "SP". Only four fields are mapped, so Id, HfHudCode, Icd10Category,
        /// the dates, Draft and Version keep their defaults on each returned model. Like the other
        /// list getters, it returns null when nothing comes back.
        /// </summary>
        public IEnumerable<DischargesERDbModel> GetEmrDischargesERListByYear(string year)
        {
            try
            {
                List<DischargesERDbModel> objList = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                // The == comparison on strings is ordinal and case-sensitive, so only the exact
                // value "SP" selects the procedure; "sp", null or any other value falls back to
                // the table query.
                if (_fetchDataSource == "SP")
                {
                    // The procedure receives @ReportingYear as its first positional argument, so
                    // the single parameter added below serves both branches. Its result set must
                    // include the four columns read in the loop.
                    sbSqlQuery.Append("EXEC REPORTS..sp_Doh_Chapter11 @ReportingYear");
                } else {
                    sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                    sbSqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Raises this command's timeout from the 30-second default to 600 seconds. The
                // timeout for opening the connection is not affected.
                cmd.CommandTimeout = 600;
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        objList = new List<DischargesERDbModel>();
                        while (rdr.Read())
                        {
                            // GetString throws if the procedure returns any of the three string
                            // columns as a number or a NULL, so its result set has to supply them
                            // as non-null strings.
                            objList.Add(new DischargesERDbModel
                            {
                                ErConsultations = rdr.GetString(rdr.GetOrdinal("ErConsultations")),
                                Number = rdr.GetString(rdr.GetOrdinal("Number")),
                                Icd10Code = rdr.GetString(rdr.GetOrdinal("Icd10Code")),
                                ReportingYear = rdr["ReportingYear"].ToString()
                            });
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one ER row by its identity Id, but only if that row's HfHudCode is set. A row
        /// with a null code and an Id that does not exist both give null.
        /// </summary>
        public DischargesERDbModel GetDischargesERById(int id)
        {
            try
            {
                DischargesERDbModel dbObj = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@Id", id);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // Only the first row read is mapped; any further rows in the reader are
                        // ignored.
                        if (rdr.Read())
                        {
                            dbObj = new DischargesERDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                ErConsultations = rdr.GetString(rdr.GetOrdinal("ErConsultations")),
                                Number = rdr.GetString(rdr.GetOrdinal("Number")),
                                Icd10Code = rdr.GetString(rdr.GetOrdinal("Icd10Code")),
                                Icd10Category = rdr.GetString(rdr.GetOrdinal("Icd10Category")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first ER row for the year that has a HfHudCode set. Unlike
        /// GetDischargesERById, a miss returns a freshly constructed DischargesERDbModel rather
        /// than null. Callers therefore detect "not found" by its default values, such as an Id
        /// left at its default, and not by a null check.
        /// </summary>
        public DischargesERDbModel GetDischargesERByYear(string year)
        {
            try
            {
                // Preset to an empty model so that a miss still returns an object. A hit replaces
                // this instance with a new one rather than filling it in.
                DischargesERDbModel dbObj = new DischargesERDbModel();

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // The query has no ORDER BY, so when a year has several rows the database decides
                // which one is read first, and the result is not fixed.
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr.Read())
                        {
                            dbObj = new DischargesERDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                ErConsultations = rdr.GetString(rdr.GetOrdinal("ErConsultations")),
                                Number = rdr.GetString(rdr.GetOrdinal("Number")),
                                Icd10Code = rdr.GetString(rdr.GetOrdinal("Icd10Code")),
                                Icd10Category = rdr.GetString(rdr.GetOrdinal("Icd10Category")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds a row by ICD-10 code and year, with the same empty-model-on-miss rule as
        /// GetDischargesERByYear. A null code or a null year is sent as an empty string.
        /// </summary>
        public DischargesERDbModel GetDischargesERByIcdCode(string icdCode, string year)
        {
            try
            {
                DischargesERDbModel dbObj = new DischargesERDbModel();

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                // Only the first matching row is used, so when a code appears more than once in a
                // year, the choice among those rows is arbitrary.
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND Icd10Code = @Icd10Code AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@Icd10Code", icdCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr.Read())
                        {
                            dbObj = new DischargesERDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                ErConsultations = rdr.GetString(rdr.GetOrdinal("ErConsultations")),
                                Number = rdr.GetString(rdr.GetOrdinal("Number")),
                                Icd10Code = rdr.GetString(rdr.GetOrdinal("Icd10Code")),
                                Icd10Category = rdr.GetString(rdr.GetOrdinal("Icd10Category")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one ER row built from every field of dbObj except Id and returns the identity
        /// value SQL Server assigns. The caller stores that value on the model's Id, as Program
        /// does with entry.Id, before calling the matching update.
        /// </summary>
        public int AddDischargesER(DischargesERDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();

                sbSqlQuery.Append("INSERT INTO REPORTS..tbDohDischargesER ");
                sbSqlQuery.Append("(HfHudCode, ErConsultations, Number, Icd10Code, Icd10Category, TransactionDateTime, ReportingYear, Draft, DraftDateTime, Version, InsertDateTime) ");
                sbSqlQuery.Append("VALUES ");
                sbSqlQuery.Append("(@HfHudCode, @ErConsultations, @Number, @Icd10Code, @Icd10Category, @TransactionDateTime, @ReportingYear, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY in the same batch returns the identity made by this INSERT in
                // this scope. Inserts from other connections, or from triggers, do not change the
                // returned value.
                sbSqlQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@ErConsultations", dbObj.ErConsultations);
                cmd.Parameters.AddWithValue("@Number", dbObj.Number);
                cmd.Parameters.AddWithValue("@Icd10Code", dbObj.Icd10Code);
                cmd.Parameters.AddWithValue("@Icd10Category", dbObj.Icd10Category);
                // SqlClient binds parameters by name, so their order need not follow the column
                // list. Here @ReportingYear is added before @TransactionDateTime, although the
                // column list has them the other way round.
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // SCOPE_IDENTITY comes back as a decimal, so the value is converted through its
                // text. For example, decimal 42 prints as "42" and int.Parse turns it into 42.
                var id = cmd.ExecuteScalar();
                cnn.Close();
                return int.Parse(id.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID equals dbObj.Id, including Version and
        /// InsertDateTime. The caller must therefore pass a fully loaded model, because fields left
        /// at their defaults are written as those defaults. The WHERE clause also requires the
        /// stored row to have a non-null HfHudCode, so rows that only GetEmrDischargesERListByYear
        /// reads cannot be changed here.
        /// </summary>
        public int UpdateDischargesER(DischargesERDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();

                sbSqlQuery.Append("UPDATE REPORTS..tbDohDischargesER ");
                // The fragments are joined with no separator, so each must end with a comma or a
                // space. For example, "@HfHudCode," followed by "ErConsultations" reads as
                // "@HfHudCode,ErConsultations".
                sbSqlQuery.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sbSqlQuery.Append(string.Format("ErConsultations = @ErConsultations,"));
                sbSqlQuery.Append(string.Format("Number = @Number,"));
                sbSqlQuery.Append(string.Format("Icd10Code = @Icd10Code,"));
                sbSqlQuery.Append(string.Format("Icd10Category = @Icd10Category,"));
                sbSqlQuery.Append(string.Format("ReportingYear = @ReportingYear,"));
                sbSqlQuery.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sbSqlQuery.Append(string.Format("Draft = @Draft, "));
                sbSqlQuery.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sbSqlQuery.Append(string.Format("Version = @Version, "));
                sbSqlQuery.Append(string.Format("InsertDateTime = @InsertDateTime "));
                sbSqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND ID = @ID"));

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@ErConsultations", dbObj.ErConsultations);
                cmd.Parameters.AddWithValue("@Number", dbObj.Number);
                cmd.Parameters.AddWithValue("@Icd10Code", dbObj.Icd10Code);
                cmd.Parameters.AddWithValue("@Icd10Category", dbObj.Icd10Category);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                cmd.Parameters.AddWithValue("@ID", dbObj.Id);

                // The affected-row count is kept in result but never examined. The method returns
                // dbObj.Id whether one row matched or none, so callers cannot tell a missed update
                // from the return value.
                var result = cmd.ExecuteNonQuery();
                cnn.Close();

                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region DischargesEVDbModel

        /// <summary>
        /// Returns every EV row with a HfHudCode set, across all years and in no fixed order, or
        /// null when there are none. It is the only method here that binds no parameters.
        /// </summary>
        public IEnumerable<DischargesEVDbModel> GetDischargesEVList()
        {
            try
            {
                List<DischargesEVDbModel> objList = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // As in the other list getters, the list exists only when rows came back,
                        // so the empty case returns null.
                        objList = new List<DischargesEVDbModel>();
                        while (rdr.Read())
                        {

                            objList.Add(new DischargesEVDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                EmergencyVisits = rdr.GetString(rdr.GetOrdinal("EmergencyVisits")),
                                EmergencyVisitsAdult = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsAdult")),
                                EmergencyVisitsPediatric = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsPediatric")),
                                EvFromFacilityToAnother = rdr.GetString(rdr.GetOrdinal("EvFromFacilityToAnother")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works like GetDischargesEVList but is limited to one reporting year. A null year is sent
        /// as an empty string, and no matching rows gives null.
        /// </summary>
        public IEnumerable<DischargesEVDbModel> GetDischargesEVListByYear(string year)
        {
            try
            {
                List<DischargesEVDbModel> objList = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        objList = new List<DischargesEVDbModel>();
                        while (rdr.Read())
                        {

                            objList.Add(new DischargesEVDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                EmergencyVisits = rdr.GetString(rdr.GetOrdinal("EmergencyVisits")),
                                EmergencyVisitsAdult = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsAdult")),
                                EmergencyVisitsPediatric = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsPediatric")),
                                EvFromFacilityToAnother = rdr.GetString(rdr.GetOrdinal("EvFromFacilityToAnother")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one EV row by Id, limited to rows with a HfHudCode set. It returns null when
        /// nothing matches.
        /// </summary>
        public DischargesEVDbModel GetDischargesEVById(int id)
        {
            try
            {
                DischargesEVDbModel dischargeEV = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@Id", id);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr.Read())
                        {

                            dischargeEV = new DischargesEVDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                EmergencyVisits = rdr.GetString(rdr.GetOrdinal("EmergencyVisits")),
                                EmergencyVisitsAdult = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsAdult")),
                                EmergencyVisitsPediatric = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsPediatric")),
                                EvFromFacilityToAnother = rdr.GetString(rdr.GetOrdinal("EvFromFacilityToAnother")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dischargeEV;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first EV row for the year, or an empty model on a miss, under the same rules
        /// as GetDischargesERByYear.
        /// </summary>
        public DischargesEVDbModel GetDischargesEVByYear(string year)
        {
            try
            {
                // Preset so that a miss returns an object whose fields are all defaults instead of
                // null.
                DischargesEVDbModel dischargeEV = new DischargesEVDbModel();

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr.Read())
                        {

                            dischargeEV = new DischargesEVDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                EmergencyVisits = rdr.GetString(rdr.GetOrdinal("EmergencyVisits")),
                                EmergencyVisitsAdult = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsAdult")),
                                EmergencyVisitsPediatric = rdr.GetString(rdr.GetOrdinal("EmergencyVisitsPediatric")),
                                EvFromFacilityToAnother = rdr.GetString(rdr.GetOrdinal("EvFromFacilityToAnother")),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dischargeEV;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads one EV summary for the year, either from rows with a null HfHudCode or from
        /// sp_Doh_Chapter13 when _fetchDataSource is exactly "SP". Only the first row of the result
        /// is used, and the method returns null when nothing comes back.
        /// </summary>
        public DischargesEVDbModel GetEmrDischargesEVByYear(string year)
        {
            try
            {
                DischargesEVDbModel dischargeEV = null;

                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();
                if (_fetchDataSource == "SP")
                {
                    sbSqlQuery.Append("EXEC REPORTS..sp_Doh_Chapter13 @ReportingYear");
                } else {
                    sbSqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesEV ");
                    sbSqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Gives both the procedure and the table query up to 600 seconds instead of the
                // 30-second default.
                cmd.CommandTimeout = 600;
                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        if (rdr.Read())
                        {

                            // Unlike the other EV mappers, every column here goes through the
                            // indexer and ToString. NULLs become empty strings, and numeric
                            // columns become their text, so an integer 120 becomes "120". The
                            // source can therefore return these columns in any type.
                            dischargeEV = new DischargesEVDbModel
                            {
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                EmergencyVisits = rdr["EmergencyVisits"].ToString(),
                                EmergencyVisitsAdult = rdr["EmergencyVisitsAdult"].ToString(),
                                EmergencyVisitsPediatric = rdr["EmergencyVisitsPediatric"].ToString(),
                                EvFromFacilityToAnother = rdr["EvFromFacilityToAnother"].ToString()
                            };
                        }
                    }
                }
                cnn.Close();
                sbSqlQuery = null;

                return dischargeEV;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one EV row and returns its new identity, converting the SCOPE_IDENTITY result
        /// through its text in the same way as AddDischargesER.
        /// </summary>
        public int AddDischargesEV(DischargesEVDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();

                sbSqlQuery.Append("INSERT INTO REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append("(HfHudCode, EmergencyVisits, EmergencyVisitsAdult, EmergencyVisitsPediatric, EvFromFacilityToAnother, TransactionDateTime, ReportingYear, Draft, DraftDateTime, Version, InsertDateTime) ");
                sbSqlQuery.Append("VALUES ");
                sbSqlQuery.Append("(@HfHudCode, @EmergencyVisits, @EmergencyVisitsAdult, @EmergencyVisitsPediatric, @EvFromFacilityToAnother, @TransactionDateTime, @ReportingYear, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                sbSqlQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@EmergencyVisits", dbObj.EmergencyVisits);
                cmd.Parameters.AddWithValue("@EmergencyVisitsAdult", dbObj.EmergencyVisitsAdult);
                cmd.Parameters.AddWithValue("@EmergencyVisitsPediatric", dbObj.EmergencyVisitsPediatric);
                cmd.Parameters.AddWithValue("@EvFromFacilityToAnother", dbObj.EvFromFacilityToAnother);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                var id = cmd.ExecuteScalar();
                cnn.Close();
                // With the insert and the SELECT in one batch, ExecuteScalar reads the first
                // column of the first result set, which is the identity selected after the insert.
                return int.Parse(id.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the EV row whose Id equals dbObj.Id, provided its stored
        /// HfHudCode is not null. It returns dbObj.Id whether or not a row matched, so callers must
        /// pass a fully loaded model with the Id returned by AddDischargesEV.
        /// </summary>
        public int UpdateDischargesEV(DischargesEVDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();
                StringBuilder sbSqlQuery = new StringBuilder();

                sbSqlQuery.Append("UPDATE REPORTS..tbDohDischargesEV ");
                sbSqlQuery.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sbSqlQuery.Append(string.Format("EmergencyVisits = @EmergencyVisits,"));
                sbSqlQuery.Append(string.Format("EmergencyVisitsAdult = @EmergencyVisitsAdult,"));
                sbSqlQuery.Append(string.Format("EmergencyVisitsPediatric = @EmergencyVisitsPediatric,"));
                sbSqlQuery.Append(string.Format("EvFromFacilityToAnother = @EvFromFacilityToAnother,"));
                sbSqlQuery.Append(string.Format("ReportingYear = @ReportingYear,"));
                sbSqlQuery.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sbSqlQuery.Append(string.Format("Draft = @Draft, "));
                sbSqlQuery.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sbSqlQuery.Append(string.Format("Version = @Version, "));
                sbSqlQuery.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Because the filter checks the stored HfHudCode, a row saved with a null code
                // stays out of reach of this update even when its Id is correct.
                sbSqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sbSqlQuery.ToString(), cnn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@EmergencyVisits", dbObj.EmergencyVisits);
                cmd.Parameters.AddWithValue("@EmergencyVisitsAdult", dbObj.EmergencyVisitsAdult);
                cmd.Parameters.AddWithValue("@EmergencyVisitsPediatric", dbObj.EmergencyVisitsPediatric);
                cmd.Parameters.AddWithValue("@EvFromFacilityToAnother", dbObj.EvFromFacilityToAnother);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);

                // The row count is not checked, so an Id that matches nothing completes without
                // any error.
                var result = cmd.ExecuteNonQuery();
                cnn.Close();

                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
