/*
 * Reads and writes discharge-by-service report rows in two SQL Server tables,
 * REPORTS..tbDohDischargesSpecialty and REPORTS..tbDohDischargesSpecialtyOthers, copying each row
 * into a DischargesSpecialtyDbModel. Every method opens its own connection from the class's
 * _connectionString field, builds its SQL in a StringBuilder, runs it, copies columns by name into
 * the model and closes the connection, so no connection or reader is shared and the methods can be
 * called in any order. Rows with a NULL HfHudCode are kept apart: the Emr reader's table query
 * selects only those, while every other reader and the update skip them. Counts, remarks and the
 * year are read as strings, with NULL becoming an empty string, while Id, Version, Draft and the
 * three timestamps use typed getters.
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
        #region -- Statistical Discharges Report - Start --

        #region -- Discharges By Service & Type Of Service Start --

        /// <summary>
        /// Looks up one row of the main (non-Others) table by service type and year. The caller
        /// always gets an object back: when nothing matches, the model is the default one built
        /// below, so callers must inspect its fields rather than test for null. This differs from
        /// GetDischargesSpecialtyOthersById, which returns null on no match.
        /// </summary>
        public DischargesSpecialtyDbModel GetDischargesSpecialtyByTypeOfService(string typeOfService, string year)
        {
            try
            {
                // The default result, returned unchanged when the query finds no row, so a miss
                // shows up as Id 0 and unset properties rather than as null.
                DischargesSpecialtyDbModel dbObj = new DischargesSpecialtyDbModel();
                // The using declaration disposes the connection when the method exits, including
                // when a query or a column read throws, so the explicit Close further down is not
                // the only thing that releases it.
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialty ");
                // Only rows that carry an HfHudCode are considered. There is no ORDER BY, so if
                // several rows share the same service type and year, which one is read first is up
                // to the server.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND TypeOfService = @TypeOfService AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // A null argument is sent as an empty string rather than as a null parameter
                // value, so the command always has both parameters and still runs; the lookup then
                // simply finds whatever matches the empty value.
                cmd.Parameters.AddWithValue("@TypeOfService", typeOfService ?? string.Empty);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    // HasRows is false for an empty result, which leaves the default model in
                    // place; when it is true, the Read below moves onto the first row.
                    if (sdr.HasRows)
                    {
                        // Only the first row is read; any further matching rows are ignored.
                        if(sdr.Read())
                        {
                            // Columns are fetched by name, so the table must keep these exact
                            // column names or the indexer and GetOrdinal throw
                            // IndexOutOfRangeException. String columns that are NULL come back as
                            // an empty string through DBNull's ToString, but the GetDateTime,
                            // GetBoolean and GetInt32 calls throw on a NULL value or a column of a
                            // different SQL type (for example, a Version stored as bigint).
                            // OtherTypeOfServiceSpecify is not read here because this table holds
                            // TypeOfService instead.
                            dbObj = new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                TypeOfService = sdr["TypeOfService"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }

                // The reader is already disposed at this point, so closing the connection here
                // ends the round trip before the result is returned.
                sqlConn.Close();
                sbQuery = null;
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion -- Discharges By Service & Type Of Service End --

        #region -- Discharges By Service & Type Of Service - Others - Start --

        /// <summary>
        /// Returns every row of the Others table that has an HfHudCode, across all years. When the
        /// table has no such rows, the result is null rather than an empty sequence, so callers
        /// that enumerate it must check for null first.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyOthersList()
        {
            try
            {
                // Stays null unless the reader reports rows, which is how an empty result turns
                // into a null return value.
                List<DischargesSpecialtyDbModel> listRes = null;
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                // No parameters are used, so the command runs exactly as written; rows come back
                // in whatever order the server chooses.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // The list is created only once rows are known to exist, so a non-null
                        // return always holds at least one element.
                        listRes = new List<DischargesSpecialtyDbModel>();

                        // Each row becomes one model in reader order. The mapping is the same as
                        // in the single-row readers of this table: NULL text columns become empty
                        // strings, while NULL timestamps, Draft, Version or Id make the typed
                        // getters throw and abort the whole list.
                        while (sdr.Read())
                        {
                            listRes.Add(new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Null when no row matched, otherwise the filled list.
                return listRes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same as GetDischargesSpecialtyOthersList but limited to one reporting year; it also
        /// returns null, not an empty list, when no row of that year has an HfHudCode.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetDischargesSpecialtyOthersListByYear(string year)
        {
            try
            {
                List<DischargesSpecialtyDbModel> listRes = null;
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                // Rows with a NULL HfHudCode are excluded here;
                // GetEmrDischargesSpecialtyOthersListByYear reads exactly those rows for the same
                // year.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // A null year is sent as an empty string so the parameter always has a value and
                // the command does not fail for a missing parameter.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        listRes = new List<DischargesSpecialtyDbModel>();

                        // Every matching row is added, so a year with three coded rows yields a
                        // list of three models.
                        while (sdr.Read())
                        {
                            listRes.Add(new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Null for a year with no coded rows.
                return listRes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the rows for one reporting year, taken either from a stored procedure or from
        /// the Others table's rows with a NULL HfHudCode, depending on the class's _fetchDataSource
        /// setting. Only the count, remark and year columns are mapped, so Id, HfHudCode, the
        /// timestamps, Draft and Version keep their default values in every returned model. As in
        /// the other list readers, no rows gives null.
        /// </summary>
        public IEnumerable<DischargesSpecialtyDbModel> GetEmrDischargesSpecialtyOthersListByYear(string year)
        {
            try
            {
                List<DischargesSpecialtyDbModel> listRes = null;
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();

                // The comparison is an ordinal, case-sensitive string match, so only the exact
                // value "SP" selects the procedure; any other value, including null, falls through
                // to the table query.
                if (_fetchDataSource == "SP")
                {
                    // The command stays CommandType.Text, and SQL Server runs a procedure named at
                    // the start of a batch without EXEC. The @ReportingYear parameter added below
                    // is passed to it as its first positional argument. The procedure's result set
                    // must expose the column names read below, or the reader's indexer throws.
                    sbQuery.Append("REPORTS..sp_Doh_Chapter6 @ReportingYear");
                }
                else
                {
                    sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                    // The opposite filter from every other reader in this file: here only rows
                    // without an HfHudCode are returned.
                    sbQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // Added once for both branches, since the procedure call and the table query both
                // refer to @ReportingYear.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // CommandTimeout is in seconds, so 600 allows ten minutes before the client gives
                // up; this applies to both the procedure and the table query.
                cmd.CommandTimeout = 600;

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        listRes = new List<DischargesSpecialtyDbModel>();

                        while (sdr.Read())
                        {
                            // Only columns that the procedure and the table query both provide are
                            // read. Because no typed getter is used, a NULL in any column just
                            // becomes an empty string instead of throwing.
                            listRes.Add(new DischargesSpecialtyDbModel
                            {
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                            });
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Null when neither source produced any rows.
                return listRes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one Others row by its Id, provided the row has an HfHudCode. Unlike the year and
        /// type lookups, it returns null when nothing matches, so callers must null-check before
        /// use.
        /// </summary>
        public DischargesSpecialtyDbModel GetDischargesSpecialtyOthersById(int id)
        {
            try
            {
                // Starts as null so a missing Id is reported as null rather than as an empty
                // model.
                DischargesSpecialtyDbModel dbObj = null;
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                // The int is formatted straight into the SQL text as a quoted literal, so for id
                // 42 the clause reads Id = '42' and SQL Server converts the literal to compare it
                // with the numeric Id column. A row with this Id but a NULL HfHudCode is not
                // found.
                sbQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // At most one row is expected for a given Id; only the first is read.
                        if (sdr.Read())
                        {
                            dbObj = new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Null if the Id does not exist or belongs to a row without an HfHudCode.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one coded Others row for the given year. The table can hold several rows per
        /// year, and with no ORDER BY only the first one the server returns is mapped; when none
        /// exist, a default model is returned instead of null.
        /// </summary>
        public DischargesSpecialtyDbModel GetDischargesSpecialtyOthersByYear(string year)
        {
            try
            {
                // Default result for a year with no coded rows, so callers see Id 0 rather than
                // null.
                DischargesSpecialtyDbModel dbObj = new DischargesSpecialtyDbModel();
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                // Same filter as GetDischargesSpecialtyOthersListByYear, which returns all of
                // these rows instead of just the first.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        // Any rows after the first are ignored.
                        if (sdr.Read())
                        {
                            dbObj = new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Never null: either the first matching row or the default model.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the coded Others row for one free-text service type in one year. The match on
        /// OtherTypeOfServiceSpecify is plain equality, so the text must match the stored value
        /// under the column's collation. When nothing matches, a default model is returned, not
        /// null.
        /// </summary>
        public DischargesSpecialtyDbModel GetDischargesSpecialtyOthersByOtherType(string otherType, string year)
        {
            try
            {
                DischargesSpecialtyDbModel dbObj = new DischargesSpecialtyDbModel();
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("SELECT * FROM REPORTS..tbDohDischargesSpecialtyOthers ");
                // Both filters come in as parameters, so the service text is sent as data and is
                // never spliced into the SQL.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND OtherTypeOfServiceSpecify = @OtherTypeOfServiceSpecify AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // A null service type is sent as an empty string, so the command always has this
                // parameter.
                cmd.Parameters.AddWithValue("@OtherTypeOfServiceSpecify", otherType ?? string.Empty);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    if (sdr.HasRows)
                    {
                        if (sdr.Read())
                        {
                            dbObj = new DischargesSpecialtyDbModel
                            {
                                Id = sdr.GetInt32(sdr.GetOrdinal("Id")),
                                HfHudCode = sdr["HfHudCode"].ToString(),
                                OtherTypeOfServiceSpecify = sdr["OtherTypeOfServiceSpecify"].ToString(),
                                NoPatients = sdr["NoPatients"].ToString(),
                                Totallengthstay = sdr["Totallengthstay"].ToString(),
                                NpPay = sdr["NpPay"].ToString(),
                                NphServiceCharity = sdr["NphServiceCharity"].ToString(),
                                NphTotal = sdr["NphTotal"].ToString(),
                                PhPay = sdr["PhPay"].ToString(),
                                PhService = sdr["PhService"].ToString(),
                                PhTotal = sdr["PhTotal"].ToString(),
                                Hmo = sdr["Hmo"].ToString(),
                                Owwa = sdr["Owwa"].ToString(),
                                RecoveredImproved = sdr["RecoveredImproved"].ToString(),
                                Transferred = sdr["Transferred"].ToString(),
                                Hama = sdr["Hama"].ToString(),
                                Absconded = sdr["Absconded"].ToString(),
                                Unimproved = sdr["Unimproved"].ToString(),
                                DeathsBelow48 = sdr["DeathsBelow48"].ToString(),
                                DeathsOver48 = sdr["DeathsOver48"].ToString(),
                                TotalDeaths = sdr["TotalDeaths"].ToString(),
                                TotalDischarges = sdr["TotalDischarges"].ToString(),
                                Remarks = sdr["Remarks"].ToString(),
                                ReportingYear = sdr["ReportingYear"].ToString(),
                                ReportedDateTime = sdr.GetDateTime(sdr.GetOrdinal("ReportedDateTime")),
                                Draft = sdr.GetBoolean(sdr.GetOrdinal("Draft")),
                                DraftDateTime = sdr.GetDateTime(sdr.GetOrdinal("DraftDateTime")),
                                Version = sdr.GetInt32(sdr.GetOrdinal("Version")),
                                InsertDateTime = sdr.GetDateTime(sdr.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }

                sqlConn.Close();
                sbQuery = null;
                // Either the first matching row or the default model with Id 0.
                return dbObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one row into the Others table from the model and returns the identity value the
        /// database assigns to it. Every column except Id is written from the model, including
        /// HfHudCode, so a model with a null HfHudCode would produce a row that only the Emr reader
        /// can see. The caller sets the timestamps, Draft and Version; nothing here fills them in.
        /// </summary>
        public int AddDischargesSpecialtyOthers(DischargesSpecialtyDbModel dbObj)
        {
            try
            {
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("INSERT INTO REPORTS..tbDohDischargesSpecialtyOthers ");
                // The column list and the VALUES list below must stay in the same order and count,
                // 28 entries each, because SQL Server pairs them by position.
                sbQuery.Append("(HfHudCode, OtherTypeOfServiceSpecify, NoPatients, Totallengthstay, NpPay, NphServiceCharity, NphTotal, PhPay, PhService, PhTotal, Hmo, Owwa, RecoveredImproved, Transferred, Hama, Absconded, " +
                               "Unimproved, DeathsBelow48, DeathsOver48, TotalDeaths, TotalDischarges, Remarks, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sbQuery.Append("VALUES ");
                sbQuery.Append("(@HfHudCode, @OtherTypeOfServiceSpecify, @NoPatients, @Totallengthstay, @NpPay, @NphServiceCharity, @NphTotal, @PhPay, @PhService, @PhTotal, @Hmo, @Owwa, @RecoveredImproved, @Transferred, @Hama, @Absconded, " +
                               "@Unimproved, @DeathsBelow48, @DeathsOver48, @TotalDeaths, @TotalDischarges, @Remarks, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Runs in the same batch as the INSERT, so SCOPE_IDENTITY returns the identity
                // created by this insert in this scope. Identities generated by triggers or by
                // other sessions are not returned.
                sbQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // Each model property is sent as a parameter, with its type inferred from the .NET
                // value. A string property left null gives a parameter whose value is null, which
                // ADO.NET treats as not supplied, so the insert fails with a SqlException; unset
                // text values must be set to empty strings or DBNull first.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@OtherTypeOfServiceSpecify", dbObj.OtherTypeOfServiceSpecify);
                cmd.Parameters.AddWithValue("@NoPatients", dbObj.NoPatients);
                cmd.Parameters.AddWithValue("@Totallengthstay", dbObj.Totallengthstay);
                cmd.Parameters.AddWithValue("@NpPay", dbObj.NpPay);
                cmd.Parameters.AddWithValue("@NphServiceCharity", dbObj.NphServiceCharity);
                cmd.Parameters.AddWithValue("@NphTotal", dbObj.NphTotal);
                cmd.Parameters.AddWithValue("@PhPay", dbObj.PhPay);
                cmd.Parameters.AddWithValue("@PhService", dbObj.PhService);
                cmd.Parameters.AddWithValue("@PhTotal", dbObj.PhTotal);
                cmd.Parameters.AddWithValue("@Hmo", dbObj.Hmo);
                cmd.Parameters.AddWithValue("@Owwa", dbObj.Owwa);
                cmd.Parameters.AddWithValue("@RecoveredImproved", dbObj.RecoveredImproved);
                cmd.Parameters.AddWithValue("@Transferred", dbObj.Transferred);
                cmd.Parameters.AddWithValue("@Hama", dbObj.Hama);
                cmd.Parameters.AddWithValue("@Absconded", dbObj.Absconded);
                cmd.Parameters.AddWithValue("@Unimproved", dbObj.Unimproved);
                cmd.Parameters.AddWithValue("@DeathsBelow48", dbObj.DeathsBelow48);
                cmd.Parameters.AddWithValue("@DeathsOver48", dbObj.DeathsOver48);
                cmd.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                cmd.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                cmd.Parameters.AddWithValue("@Remarks", dbObj.Remarks);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                // The three DateTime values are passed as they are; if a model's default DateTime
                // (year 1) is sent as a SQL datetime parameter, it is outside that type's range
                // and the insert fails.
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT returns no result set, so ExecuteScalar yields the first column of
                // the SELECT SCOPE_IDENTITY() result, which arrives as a decimal.
                object lastId = cmd.ExecuteScalar();
                sqlConn.Close();

                // Converts the decimal through text: a new identity of 42 comes back as decimal
                // 42, becomes "42", and parses to 42. If no identity was produced, the value is
                // DBNull, its text is empty, and int.Parse throws FormatException.
                return int.Parse(lastId.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of one coded Others row, matched by Id, with the model's values,
        /// including InsertDateTime, Draft and Version, so the caller must supply the values it
        /// wants to keep. It returns the model's own Id rather than anything read back, so the
        /// return value alone does not show whether a row was changed.
        /// </summary>
        public int UpdateDischargesSpecialtyOthers(DischargesSpecialtyDbModel dbObj)
        {
            try
            {
                using var sqlConn = new SqlConnection(_connectionString);
                sqlConn.Open();

                StringBuilder sbQuery = new StringBuilder();
                sbQuery.Append("UPDATE REPORTS..tbDohDischargesSpecialtyOthers ");
                // The format strings have no placeholders, so string.Format returns each piece
                // unchanged and the SET list is just these fragments joined together. Every
                // fragment except the last assignment ends in a comma, and the spaces inside them
                // keep the words separate.
                sbQuery.Append(string.Format("SET HfHudCode = @HfHudCode,", new object { }));
                sbQuery.Append(string.Format("OtherTypeOfServiceSpecify = @OtherTypeOfServiceSpecify,", new object { }));
                sbQuery.Append(string.Format("NoPatients = @NoPatients,", new object { }));
                sbQuery.Append(string.Format("Totallengthstay = @Totallengthstay,", new object { }));
                sbQuery.Append(string.Format("NpPay = @NpPay,", new object { }));
                sbQuery.Append(string.Format("NphServiceCharity = @NphServiceCharity,", new object { }));
                sbQuery.Append(string.Format("NphTotal = @NphTotal,", new object { }));
                sbQuery.Append(string.Format("PhPay = @PhPay,", new object { }));
                sbQuery.Append(string.Format("PhService = @PhService,", new object { }));
                sbQuery.Append(string.Format("PhTotal = @PhTotal,", new object { }));
                sbQuery.Append(string.Format("Hmo = @Hmo,", new object { }));
                sbQuery.Append(string.Format("Owwa = @Owwa,", new object { }));
                sbQuery.Append(string.Format("RecoveredImproved = @RecoveredImproved,", new object { }));
                sbQuery.Append(string.Format("Transferred = @Transferred,", new object { }));
                sbQuery.Append(string.Format("Hama = @Hama,", new object { }));
                sbQuery.Append(string.Format("Absconded = @Absconded,", new object { }));
                sbQuery.Append(string.Format("Unimproved = @Unimproved,", new object { }));
                sbQuery.Append(string.Format("DeathsBelow48 = @DeathsBelow48,", new object { }));
                sbQuery.Append(string.Format("DeathsOver48 = @DeathsOver48,", new object { }));
                sbQuery.Append(string.Format("TotalDeaths = @TotalDeaths,", new object { }));
                sbQuery.Append(string.Format("TotalDischarges = @TotalDischarges,", new object { }));
                sbQuery.Append(string.Format("Remarks = @Remarks,", new object { }));
                sbQuery.Append(string.Format("ReportingYear = @ReportingYear,", new object { }));
                sbQuery.Append(string.Format("ReportedDateTime = @ReportedDateTime, ", new object { }));
                sbQuery.Append(string.Format("Draft = @Draft, ", new object { }));
                sbQuery.Append(string.Format("DraftDateTime = @DraftDateTime, ", new object { }));
                sbQuery.Append(string.Format("Version = @Version, ", new object { }));
                sbQuery.Append(string.Format("InsertDateTime = @InsertDateTime ", new object { }));
                // A row whose HfHudCode is NULL is never matched, even if its Id is given, so rows
                // read through the Emr reader cannot be changed here.
                sbQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id", new object { }));

                SqlCommand cmd = new SqlCommand(sbQuery.ToString(), sqlConn);
                // The parameter order does not matter here because SqlCommand binds them by name;
                // as with the insert, a null property leaves its parameter unsupplied and the
                // command fails.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@OtherTypeOfServiceSpecify", dbObj.OtherTypeOfServiceSpecify);
                cmd.Parameters.AddWithValue("@NoPatients", dbObj.NoPatients);
                cmd.Parameters.AddWithValue("@Totallengthstay", dbObj.Totallengthstay);
                cmd.Parameters.AddWithValue("@NpPay", dbObj.NpPay);
                cmd.Parameters.AddWithValue("@NphServiceCharity", dbObj.NphServiceCharity);
                cmd.Parameters.AddWithValue("@NphTotal", dbObj.NphTotal);
                cmd.Parameters.AddWithValue("@PhPay", dbObj.PhPay);
                cmd.Parameters.AddWithValue("@PhService", dbObj.PhService);
                cmd.Parameters.AddWithValue("@PhTotal", dbObj.PhTotal);
                cmd.Parameters.AddWithValue("@Hmo", dbObj.Hmo);
                cmd.Parameters.AddWithValue("@Owwa", dbObj.Owwa);
                cmd.Parameters.AddWithValue("@RecoveredImproved", dbObj.RecoveredImproved);
                cmd.Parameters.AddWithValue("@Transferred", dbObj.Transferred);
                cmd.Parameters.AddWithValue("@Hama", dbObj.Hama);
                cmd.Parameters.AddWithValue("@Absconded", dbObj.Absconded);
                cmd.Parameters.AddWithValue("@Unimproved", dbObj.Unimproved);
                cmd.Parameters.AddWithValue("@DeathsBelow48", dbObj.DeathsBelow48);
                cmd.Parameters.AddWithValue("@DeathsOver48", dbObj.DeathsOver48);
                cmd.Parameters.AddWithValue("@TotalDeaths", dbObj.TotalDeaths);
                cmd.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                cmd.Parameters.AddWithValue("@Remarks", dbObj.Remarks);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The affected-row count is 1 when the Id matched a coded row and 0 otherwise; it
                // is not passed back to the caller.
                int rowsAffected = cmd.ExecuteNonQuery();
                sqlConn.Close();

                // The Id that was passed in is returned unchanged.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion -- Discharges By Service & Type Of Service - Others - End -- 


        #endregion -- Statistical Discharges Report - End --
    }
}
