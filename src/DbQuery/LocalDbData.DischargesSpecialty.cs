/*
 * Reads and writes yearly discharge report rows in two SQL Server tables in the REPORTS database.
 * The OPV table is only inserted into and updated here. The specialty table is also listed and
 * looked up. Every method opens its own connection from _connectionString, builds its SQL text in
 * a StringBuilder, binds any values as named parameters (except the by-Id lookup, which formats
 * the id into the text), runs the command and closes the connection, so the calls share no state
 * and can be made in any order. The list, lookup and update methods work on rows whose HfHudCode
 * is not NULL, while GetEmrDischargesSpecialtyListByYear reads rows whose HfHudCode is NULL, or a
 * stored procedure's result set when _fetchDataSource is "SP". Inserts return the new identity
 * value, updates return the Id they were given, and any exception is caught and thrown again to
 * the caller.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        #region Discharges - OPV
        /// <summary>
        /// Inserts one OPV row built from every property of dbObj and returns the identity value
        /// SQL Server assigned to it. Draft, Version and all four timestamps come from the caller;
        /// nothing in this method sets or checks them.
        /// </summary>
        public int AddDischargesOPV(DischargesOPVDbModel dbObj)
        {
            // The try covers the whole body, including the using declaration. A failure at Open,
            // ExecuteScalar or parsing therefore disposes the connection as it leaves the block,
            // and only then runs the catch.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                // Opening first means a bad connection string or an unreachable server fails here,
                // before any SQL text is built.
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // The two-dot name REPORTS..tbDohDischargesOPV means the REPORTS database with the
                // login's default schema. The insert does not depend on which database the
                // connection string names as its initial catalog.
                sb.Append("INSERT INTO REPORTS..tbDohDischargesOPV ");
                // This column list and the VALUES list below must keep the same order and length.
                // Adding a column means adding it to both lists and adding one more AddWithValue
                // call.
                sb.Append("(HfHudCode, NewPatient, ReVisit, Adult, Pediatric, AdultGeneralMedicine, SpecialtyNonSurgical, Surgical, Antenatal, PostNatal, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                // Each @name here must match a parameter added below, or execution fails with a
                // missing-parameter error.
                sb.Append("(@HfHudCode, @NewPatient, @ReVisit, @Adult, @Pediatric, @AdultGeneralMedicine, @SpecialtyNonSurgical, @Surgical, @Antenatal, @PostNatal, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SELECT SCOPE_IDENTITY() runs in the same batch as the INSERT, so it returns the
                // identity made by this insert in this scope rather than one made by a trigger or
                // by another session.
                sb.Append("SELECT SCOPE_IDENTITY();");

                // Parameters are matched by name, so the AddWithValue calls below need not follow
                // the column order.
                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // AddWithValue infers each SQL type from the runtime type of the value, for
                // example a string becomes nvarchar and a DateTime becomes datetime.
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@NewPatient", dbObj.NewPatient);
                command.Parameters.AddWithValue("@ReVisit", dbObj.ReVisit);
                command.Parameters.AddWithValue("@Adult", dbObj.Adult);
                command.Parameters.AddWithValue("@Pediatric", dbObj.Pediatric);
                command.Parameters.AddWithValue("@AdultGeneralMedicine", dbObj.AdultGeneralMedicine);
                command.Parameters.AddWithValue("@SpecialtyNonSurgical", dbObj.SpecialtyNonSurgical);
                command.Parameters.AddWithValue("@Surgical", dbObj.Surgical);
                command.Parameters.AddWithValue("@Antenatal", dbObj.Antenatal);
                command.Parameters.AddWithValue("@PostNatal", dbObj.PostNatal);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar returns the first column of the first row of the batch's result.
                // Here that is the SCOPE_IDENTITY value, boxed as a decimal because SCOPE_IDENTITY
                // yields numeric(38,0).
                object result = command.ExecuteScalar();

                conn.Close();
                // The identity is converted through its text form. An identity of 42 comes back as
                // decimal 42, prints as "42" because its scale is 0, and parses to 42. A NULL
                // identity would come back as DBNull, whose text is empty, and int.Parse would
                // then throw FormatException.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                // Sends the exception on to the caller; nothing is logged or wrapped here.
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the OPV row whose Id equals dbObj.Id with the model's values,
        /// including HfHudCode and InsertDateTime. It returns dbObj.Id rather than anything read
        /// back from the database.
        /// </summary>
        public int UpdateDischargesOPV(DischargesOPVDbModel dbObj)
        {
            try
            {

                using SqlConnection conn = new SqlConnection(_connectionString);
                // One connection per call, as in the insert, so an update never shares a
                // transaction with an earlier insert.
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // The table name uses the same REPORTS database and default schema as
                // AddDischargesOPV, so both methods work on the same rows.
                sb.Append("UPDATE REPORTS..tbDohDischargesOPV ");
                // Each String.Format call here has no arguments and no braces, so it returns its
                // text unchanged. The fragments are joined with only a comma between them, which
                // SQL Server parses without trouble.
                sb.Append(String.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(String.Format("NewPatient = @NewPatient,"));
                sb.Append(String.Format("ReVisit = @ReVisit,"));
                sb.Append(String.Format("Adult = @Adult,"));
                sb.Append(String.Format("Pediatric = @Pediatric,"));
                sb.Append(String.Format("AdultGeneralMedicine = @AdultGeneralMedicine,"));
                sb.Append(String.Format("SpecialtyNonSurgical = @SpecialtyNonSurgical,"));
                sb.Append(String.Format("Surgical = @Surgical,"));
                sb.Append(String.Format("Antenatal = @Antenatal,"));
                sb.Append(String.Format("PostNatal = @PostNatal,"));
                sb.Append(String.Format("ReportingYear = @ReportingYear,"));
                sb.Append(String.Format("ReportedDateTime = @ReportedDateTime, "));
                sb.Append(String.Format("Draft = @Draft, "));
                sb.Append(String.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(String.Format("Version = @Version, "));
                // The last SET item carries no trailing comma; one left in front of WHERE would
                // make the statement fail to parse.
                sb.Append(String.Format("InsertDateTime = @InsertDateTime "));
                // Requiring HfHudCode IS NOT NULL means a stored row whose HfHudCode is NULL is
                // never matched. The method then changes nothing and still returns the given Id.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@NewPatient", dbObj.NewPatient);
                command.Parameters.AddWithValue("@ReVisit", dbObj.ReVisit);
                command.Parameters.AddWithValue("@Adult", dbObj.Adult);
                command.Parameters.AddWithValue("@Pediatric", dbObj.Pediatric);
                command.Parameters.AddWithValue("@AdultGeneralMedicine", dbObj.AdultGeneralMedicine);
                command.Parameters.AddWithValue("@SpecialtyNonSurgical", dbObj.SpecialtyNonSurgical);
                command.Parameters.AddWithValue("@Surgical", dbObj.Surgical);
                command.Parameters.AddWithValue("@Antenatal", dbObj.Antenatal);
                command.Parameters.AddWithValue("@PostNatal", dbObj.PostNatal);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @Id appears only in the WHERE clause. The caller must carry the Id from an
                // earlier insert or lookup; a model with Id 0 matches no identity row.
                command.Parameters.AddWithValue("@Id", dbObj.Id);

                // If no row has this Id and a non-null HfHudCode, the UPDATE affects 0 rows and
                // raises no exception.
                int result = command.ExecuteNonQuery();

                conn.Close();
                // The returned value is the caller's own Id, so it is the same whether 1 or 0 rows
                // were changed.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region DohDischargesSpecialty
        /// <summary>
        /// Lists every specialty row with a non-null HfHudCode, across all reporting years. There
        /// is no ORDER BY, so the order is whatever SQL Server returns.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyList()
        {
            try
            {
                // Stays null unless the reader has rows, so an empty result reaches the caller as
                // null rather than as an empty list.
                List<DischargesSpecialtyDbModel> returnObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // SELECT * pairs with the by-name reads below. Extra table columns are ignored,
                // but a renamed or dropped column makes the reader's name lookup throw
                // IndexOutOfRangeException.
                sb.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                sb.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // The reader's using block ends before conn.Close, so the reader is disposed while
                // its connection is still open.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // The list is allocated only here, which is why the method returns null when
                    // no row matches.
                    if (reader.HasRows)
                    {
                        returnObj = new List<DischargesSpecialtyDbModel>();
                        while (reader.Read())
                        {
                            // Text columns go through ToString, so a NULL becomes an empty string
                            // and a non-text value becomes its text form, for example an int 12
                            // becomes "12". The typed getters GetInt32, GetDateTime and GetBoolean
                            // throw SqlNullValueException on NULL. Id, Version, Draft and the
                            // three dates must therefore be non-null in every row, and Id and
                            // Version must be int columns.
                            returnObj.Add(new DischargesSpecialtyDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TypeOfService = reader["TypeOfService"].ToString(),
                                NoPatients = reader["NoPatients"].ToString(),
                                Totallengthstay = reader["Totallengthstay"].ToString(),
                                NpPay = reader["NpPay"].ToString(),
                                NphServiceCharity = reader["NphServiceCharity"].ToString(),
                                NphTotal = reader["NphTotal"].ToString(),
                                PhPay = reader["PhPay"].ToString(),
                                PhService = reader["PhService"].ToString(),
                                PhTotal = reader["PhTotal"].ToString(),
                                Hmo = reader["Hmo"].ToString(),
                                Owwa = reader["Owwa"].ToString(),
                                RecoveredImproved = reader["RecoveredImproved"].ToString(),
                                Transferred = reader["Transferred"].ToString(),
                                Hama = reader["Hama"].ToString(),
                                Absconded = reader["Absconded"].ToString(),
                                Unimproved = reader["Unimproved"].ToString(),
                                DeathsBelow48 = reader["DeathsBelow48"].ToString(),
                                DeathsOver48 = reader["DeathsOver48"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                Remarks = reader["Remarks"].ToString(),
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
                // Clearing the builder reference has no effect on the list being returned.
                sb = null;
                // Returns null when no row matched, otherwise one model per row in reader order.
                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same query and mapping as GetDischargesSpecialtyList, limited to rows whose
        /// ReportingYear equals the given year.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyListByYear(string year)
        {
            try
            {
                List<DischargesSpecialtyDbModel> returnObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                // ReportingYear is compared with the bound value, so the match follows the
                // column's SQL type and collation.
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // A null year is bound as an empty string, so the filter compares ReportingYear
                // with '' rather than with NULL.
                command.Parameters.AddWithValue("@ReportingYear", year ?? "");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // As in the unfiltered list, an empty result leaves returnObj null.
                        returnObj = new List<DischargesSpecialtyDbModel>();
                        while (reader.Read())
                        {
                            // This mapping is the same as the one in GetDischargesSpecialtyList. A
                            // column change has to be made in all four full copies of it and in
                            // the shorter copy in GetEmrDischargesSpecialtyListByYear.
                            returnObj.Add(new DischargesSpecialtyDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TypeOfService = reader["TypeOfService"].ToString(),
                                NoPatients = reader["NoPatients"].ToString(),
                                Totallengthstay = reader["Totallengthstay"].ToString(),
                                NpPay = reader["NpPay"].ToString(),
                                NphServiceCharity = reader["NphServiceCharity"].ToString(),
                                NphTotal = reader["NphTotal"].ToString(),
                                PhPay = reader["PhPay"].ToString(),
                                PhService = reader["PhService"].ToString(),
                                PhTotal = reader["PhTotal"].ToString(),
                                Hmo = reader["Hmo"].ToString(),
                                Owwa = reader["Owwa"].ToString(),
                                RecoveredImproved = reader["RecoveredImproved"].ToString(),
                                Transferred = reader["Transferred"].ToString(),
                                Hama = reader["Hama"].ToString(),
                                Absconded = reader["Absconded"].ToString(),
                                Unimproved = reader["Unimproved"].ToString(),
                                DeathsBelow48 = reader["DeathsBelow48"].ToString(),
                                DeathsOver48 = reader["DeathsOver48"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                Remarks = reader["Remarks"].ToString(),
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
                sb = null;
                // Null when no row exists for the year, otherwise every matching row.
                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads, for one year, the rows the other readers skip: those whose HfHudCode is NULL.
        /// When _fetchDataSource is "SP" it reads the result set of REPORTS..sp_Doh_Chapter5
        /// instead. Only the report columns are mapped, so Id, HfHudCode, the dates, Draft and
        /// Version keep the model's defaults.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetEmrDischargesSpecialtyListByYear(string year)
        {
            try
            {
                List<DischargesSpecialtyDbModel> returnObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // The string comparison is exact and case-sensitive, so a value such as "sp" or "
                // SP" falls through to the table query.
                if (_fetchDataSource == "SP")
                {
                    // The text command runs the procedure with @ReportingYear as its first
                    // positional argument. The procedure's first result set must contain every
                    // column name read below.
                    sb.Append("EXEC REPORTS..sp_Doh_Chapter5 @ReportingYear");
                }
                else
                {
                    sb.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                    // IS NULL here is the opposite of the filter in the other readers, so the two
                    // kinds of rows never appear in the same list.
                    sb.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // Both branches use @ReportingYear, so either SQL text must keep that name. A null
                // year is sent as an empty string, as in the other by-year reads.
                command.Parameters.AddWithValue("@ReportingYear", year ?? "");

                // CommandTimeout counts seconds; 600 replaces SqlCommand's default of 30, which
                // applies to both branches.
                command.CommandTimeout = 60 * 10; //10mins

                // Only the first result set is read; any further result sets from the procedure
                // are left unread when the reader is disposed.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        returnObj = new List<DischargesSpecialtyDbModel>();
                        while (reader.Read())
                        {
                            // Every field is read by name through ToString, so any SQL type is
                            // accepted and a NULL becomes an empty string. The procedure's columns
                            // must use exactly these names, including the casing of
                            // Totallengthstay where the collation is case-sensitive.
                            returnObj.Add(new DischargesSpecialtyDbModel()
                            {
                                TypeOfService = reader["TypeOfService"].ToString(),
                                NoPatients = reader["NoPatients"].ToString(),
                                Totallengthstay = reader["Totallengthstay"].ToString(),
                                NpPay = reader["NpPay"].ToString(),
                                NphServiceCharity = reader["NphServiceCharity"].ToString(),
                                NphTotal = reader["NphTotal"].ToString(),
                                PhPay = reader["PhPay"].ToString(),
                                PhService = reader["PhService"].ToString(),
                                PhTotal = reader["PhTotal"].ToString(),
                                Hmo = reader["Hmo"].ToString(),
                                Owwa = reader["Owwa"].ToString(),
                                RecoveredImproved = reader["RecoveredImproved"].ToString(),
                                Transferred = reader["Transferred"].ToString(),
                                Hama = reader["Hama"].ToString(),
                                Absconded = reader["Absconded"].ToString(),
                                Unimproved = reader["Unimproved"].ToString(),
                                DeathsBelow48 = reader["DeathsBelow48"].ToString(),
                                DeathsOver48 = reader["DeathsOver48"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                Remarks = reader["Remarks"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString()
                            });
                        }
                    }
                }

                conn.Close();
                sb = null;
                // Null when neither source returned rows.
                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one specialty row from dbObj and returns the new identity, following the same
        /// steps as AddDischargesOPV.
        /// </summary>
        public int AddDischargesSpecialty(DischargesSpecialtyDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO REPORTS..tbDohDischargesSpecialty ");
                // There are 28 columns here, and the VALUES list below has the same 28 names in
                // the same order; the two must stay aligned one to one.
                sb.Append("(HfHudCode, TypeOfService, NoPatients, Totallengthstay, NpPay, NphServiceCharity, NphTotal, PhPay, PhService, PhTotal, Hmo, Owwa, RecoveredImproved, Transferred, Hama, Absconded, Unimproved, DeathsBelow48, DeathsOver48, TotalDeaths, TotalDischarges, Remarks, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @TypeOfService, @NoPatients, @Totallengthstay, @NpPay, @NphServiceCharity, @NphTotal, @PhPay, @PhService, @PhTotal, @Hmo, @Owwa, @RecoveredImproved, @Transferred, @Hama, @Absconded, @Unimproved, @DeathsBelow48, @DeathsOver48, @TotalDeaths, @TotalDischarges, @Remarks, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Returns the identity created by this INSERT in the same batch, as in the OPV
                // insert.
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@TypeOfService", dbObj.TypeOfService);
                command.Parameters.AddWithValue("@OtherTypeOfServiceSpecify", "");
                command.Parameters.AddWithValue("@NoPatients", dbObj.NoPatients);
                command.Parameters.AddWithValue("@Totallengthstay", dbObj.Totallengthstay);
                command.Parameters.AddWithValue("@NpPay", dbObj.NpPay);
                command.Parameters.AddWithValue("@NphServiceCharity", dbObj.NphServiceCharity);
                command.Parameters.AddWithValue("@NphTotal", dbObj.NphTotal);
                command.Parameters.AddWithValue("@PhPay", dbObj.PhPay);
                command.Parameters.AddWithValue("@PhService", dbObj.PhService);
                command.Parameters.AddWithValue("@PhTotal", dbObj.PhTotal);
                command.Parameters.AddWithValue("@Hmo", dbObj.Hmo);
                command.Parameters.AddWithValue("@Owwa", dbObj.Owwa);
                command.Parameters.AddWithValue("@RecoveredImproved", dbObj.RecoveredImproved);
                command.Parameters.AddWithValue("@Transferred", dbObj.Transferred);
                command.Parameters.AddWithValue("@Hama", dbObj.Hama);
                command.Parameters.AddWithValue("@Absconded", dbObj.Absconded);
                command.Parameters.AddWithValue("@Unimproved", dbObj.Unimproved);
                command.Parameters.AddWithValue("@DeathsBelow48", dbObj.DeathsBelow48);
                command.Parameters.AddWithValue("@DeathsOver48", dbObj.DeathsOver48);
                command.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                command.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                command.Parameters.AddWithValue("@Remarks", dbObj.Remarks);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The result is the SCOPE_IDENTITY decimal, handled as in AddDischargesOPV.
                object result = command.ExecuteScalar();

                conn.Close();
                // A decimal such as 108 prints as "108" and parses to 108; a DBNull result would
                // make int.Parse throw.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                // Rethrown to the caller unchanged.
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the specialty row with Id = dbObj.Id, but only if that row
        /// has a non-null HfHudCode. Returns dbObj.Id whatever the number of rows affected.
        /// </summary>
        public int UpdateDischargesSpecialty(DischargesSpecialtyDbModel dbObj)
        {
            try
            {

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // Every column of the insert except Id is set here, so a partially filled model
                // replaces stored values with its own defaults or empty strings.
                sb.Append("UPDATE REPORTS..tbDohDischargesSpecialty ");
                sb.Append(String.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(String.Format("TypeOfService = @TypeOfService,"));
                sb.Append(String.Format("NoPatients = @NoPatients,"));
                sb.Append(String.Format("Totallengthstay = @Totallengthstay,"));
                sb.Append(String.Format("NpPay = @NpPay,"));
                sb.Append(String.Format("NphServiceCharity = @NphServiceCharity,"));
                sb.Append(String.Format("NphTotal = @NphTotal,"));
                sb.Append(String.Format("PhPay = @PhPay,"));
                sb.Append(String.Format("PhService = @PhService,"));
                sb.Append(String.Format("PhTotal = @PhTotal,"));
                sb.Append(String.Format("Hmo = @Hmo,"));
                sb.Append(String.Format("Owwa = @Owwa,"));
                sb.Append(String.Format("RecoveredImproved = @RecoveredImproved,"));
                sb.Append(String.Format("Transferred = @Transferred,"));
                sb.Append(String.Format("Hama = @Hama,"));
                sb.Append(String.Format("Absconded = @Absconded,"));
                sb.Append(String.Format("Unimproved = @Unimproved,"));
                sb.Append(String.Format("DeathsBelow48 = @DeathsBelow48,"));
                sb.Append(String.Format("DeathsOver48 = @DeathsOver48,"));
                sb.Append(String.Format("TotalDeaths = @TotalDeaths,"));
                sb.Append(String.Format("TotalDischarges = @TotalDischarges,"));
                sb.Append(String.Format("Remarks = @Remarks,"));
                sb.Append(String.Format("ReportingYear = @ReportingYear,"));
                sb.Append(String.Format("ReportedDateTime = @ReportedDateTime, "));
                sb.Append(String.Format("Draft = @Draft, "));
                sb.Append(String.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(String.Format("Version = @Version, "));
                sb.Append(String.Format("InsertDateTime = @InsertDateTime "));
                // Same guard as the OPV update: a row with a NULL HfHudCode is never changed here.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // @Id is added first here and last in UpdateDischargesOPV. The order does not
                // matter, because parameters are matched by name.
                command.Parameters.AddWithValue("@Id", dbObj.Id);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@TypeOfService", dbObj.TypeOfService);
                command.Parameters.AddWithValue("@NoPatients", dbObj.NoPatients);
                command.Parameters.AddWithValue("@Totallengthstay", dbObj.Totallengthstay);
                command.Parameters.AddWithValue("@NpPay", dbObj.NpPay);
                command.Parameters.AddWithValue("@NphServiceCharity", dbObj.NphServiceCharity);
                command.Parameters.AddWithValue("@NphTotal", dbObj.NphTotal);
                command.Parameters.AddWithValue("@PhPay", dbObj.PhPay);
                command.Parameters.AddWithValue("@PhService", dbObj.PhService);
                command.Parameters.AddWithValue("@PhTotal", dbObj.PhTotal);
                command.Parameters.AddWithValue("@Hmo", dbObj.Hmo);
                command.Parameters.AddWithValue("@Owwa", dbObj.Owwa);
                command.Parameters.AddWithValue("@RecoveredImproved", dbObj.RecoveredImproved);
                command.Parameters.AddWithValue("@Transferred", dbObj.Transferred);
                command.Parameters.AddWithValue("@Hama", dbObj.Hama);
                command.Parameters.AddWithValue("@Absconded", dbObj.Absconded);
                command.Parameters.AddWithValue("@Unimproved", dbObj.Unimproved);
                command.Parameters.AddWithValue("@DeathsBelow48", dbObj.DeathsBelow48);
                command.Parameters.AddWithValue("@DeathsOver48", dbObj.DeathsOver48);
                command.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                command.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                command.Parameters.AddWithValue("@Remarks", dbObj.Remarks);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // No matching row means 0 rows affected and no exception.
                int result = command.ExecuteNonQuery();

                conn.Close();
                // Returns the Id that was passed in, not a value confirmed by the database.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //GET BY ID
        public DischargesSpecialtyDbModel GetDischargesSpecialtyId(int id)
        {
            // Finds one specialty row by Id among rows with a non-null HfHudCode, returning null
            // when none matches.
            try
            {
                // Null is the result when no row matches, unlike GetDischargesSpecialtyByYear,
                // which returns an empty model.
                DischargesSpecialtyDbModel returnObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                // The id is formatted into the SQL text as a quoted literal, for example id 7
                // gives "Id = '7'", and SQL Server converts '7' to int to compare it with the Id
                // column.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // At most one row is read; if several rows matched, the rest are ignored.
                        if (reader.Read())
                        {
                            // Uses the same full mapping as the list readers, so the same non-null
                            // rules apply to Id, Version, Draft and the dates.
                            returnObj = new DischargesSpecialtyDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TypeOfService = reader["TypeOfService"].ToString(),
                                NoPatients = reader["NoPatients"].ToString(),
                                Totallengthstay = reader["Totallengthstay"].ToString(),
                                NpPay = reader["NpPay"].ToString(),
                                NphServiceCharity = reader["NphServiceCharity"].ToString(),
                                NphTotal = reader["NphTotal"].ToString(),
                                PhPay = reader["PhPay"].ToString(),
                                PhService = reader["PhService"].ToString(),
                                PhTotal = reader["PhTotal"].ToString(),
                                Hmo = reader["Hmo"].ToString(),
                                Owwa = reader["Owwa"].ToString(),
                                RecoveredImproved = reader["RecoveredImproved"].ToString(),
                                Transferred = reader["Transferred"].ToString(),
                                Hama = reader["Hama"].ToString(),
                                Absconded = reader["Absconded"].ToString(),
                                Unimproved = reader["Unimproved"].ToString(),
                                DeathsBelow48 = reader["DeathsBelow48"].ToString(),
                                DeathsOver48 = reader["DeathsOver48"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                Remarks = reader["Remarks"].ToString(),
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
                sb = null;
                // The model, or null when the Id is not found or belongs to a row with a NULL
                // HfHudCode.
                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first specialty row with a non-null HfHudCode for the given year. With no
        /// ORDER BY, which row is first among several matches is up to SQL Server.
        /// </summary>
        public DischargesSpecialtyDbModel GetDischargesSpecialtyByYear(string year)
        {
            try
            {
                // Starts as an empty model, so a year with no rows returns an object whose
                // properties keep their defaults, for example Id 0, rather than null.
                DischargesSpecialtyDbModel returnObj = new DischargesSpecialtyDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sb.ToString(), conn);
                // A null year is bound as an empty string, as in GetDischargesSpecialtyListByYear.
                command.Parameters.AddWithValue("@ReportingYear", year ?? "");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Reads only one row; further rows for the same year are dropped.
                        if (reader.Read())
                        {
                            // Replaces the empty model from above with a new one instead of
                            // filling in its properties.
                            returnObj = new DischargesSpecialtyDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TypeOfService = reader["TypeOfService"].ToString(),
                                NoPatients = reader["NoPatients"].ToString(),
                                Totallengthstay = reader["Totallengthstay"].ToString(),
                                NpPay = reader["NpPay"].ToString(),
                                NphServiceCharity = reader["NphServiceCharity"].ToString(),
                                NphTotal = reader["NphTotal"].ToString(),
                                PhPay = reader["PhPay"].ToString(),
                                PhService = reader["PhService"].ToString(),
                                PhTotal = reader["PhTotal"].ToString(),
                                Hmo = reader["Hmo"].ToString(),
                                Owwa = reader["Owwa"].ToString(),
                                RecoveredImproved = reader["RecoveredImproved"].ToString(),
                                Transferred = reader["Transferred"].ToString(),
                                Hama = reader["Hama"].ToString(),
                                Absconded = reader["Absconded"].ToString(),
                                Unimproved = reader["Unimproved"].ToString(),
                                DeathsBelow48 = reader["DeathsBelow48"].ToString(),
                                DeathsOver48 = reader["DeathsOver48"].ToString(),
                                TotalDeaths = reader["TotalDeaths"].ToString(),
                                TotalDischarges = reader["TotalDischarges"].ToString(),
                                Remarks = reader["Remarks"].ToString(),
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
                sb = null;
                // Either the first matching row or the empty default model; a caller can tell them
                // apart by Id being 0.
                return returnObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
