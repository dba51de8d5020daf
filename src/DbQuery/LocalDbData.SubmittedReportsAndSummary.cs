/*
 * Reads and writes three groups of report records in the REPORTS database: staffing-pattern rows,
 * submitted-report rows with a per-year report status view, and summary-of-patients rows. Every
 * method opens its own SqlConnection from the shared _connectionString, runs one parameterized or
 * formatted SQL batch, maps reader columns onto a DbModel by name, and closes the connection
 * before returning. No connection, transaction or cache is kept between calls, so the methods can
 * be called in any order. Single-row getters read only the first matching row. List getters return
 * null rather than an empty list when nothing matches.
 */
using BelriVik.Library.Models;
using BelriVik.Library.DbContract;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace BelriVik.Library.DbQuery
{
    public partial class LocalDbData : ILocalDbData
    {
        #region STAFFING PATTERN OTHERS

        //getters

        public StaffingPatternOthersDbModel GetStaffingPatternOthersByYear(string year)
        {
            // Fetches the first staffing-pattern row for a reporting year that has a non-null
            // HfHudCode. When no row matches, the caller gets a freshly constructed model, not
            // null, so callers cannot use a null check to detect "not found".
            try
            {
                // This default instance is what gets returned when the query finds no rows.
                StaffingPatternOthersDbModel dbObj = new StaffingPatternOthersDbModel();
                using SqlConnection cnn = new SqlConnection(_connectionString);
                // Each call opens its own connection; the using declaration disposes it when the
                // method exits, including when an exception is thrown.
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                // REPORTS..tbDohStaffingPatternOthers is a SQL Server three-part name with the
                // schema left out, so the table resolves in the REPORTS database under the login's
                // default schema.
                sb.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                // Rows with a null HfHudCode are filtered out here, and the same filter appears in
                // the update's WHERE clause, so such rows are never read or changed through this
                // class.
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // A null year is sent as an empty string, because a parameter whose Value is null
                // counts as not supplied and SQL Server rejects the command. With an empty string,
                // only rows whose ReportingYear is '' would match.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? String.Empty);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // Only one Read is made, so if several rows share the year, only the first
                        // one the server returns is mapped. No ORDER BY is given, so which row
                        // that is is not fixed.
                        if (rdr.Read())
                        {
                            // GetString, GetDateTime, GetBoolean and GetInt32 throw if the column
                            // holds NULL. HfHudCode is read through the indexer with ToString,
                            // which turns a DBNull into an empty string instead.
                            dbObj = new StaffingPatternOthersDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                Parent = rdr.GetString(rdr.GetOrdinal("Parent")),
                                ProfessionDesignation = rdr.GetString(rdr.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = rdr.GetString(rdr.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = rdr.GetString(rdr.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = rdr.GetString(rdr.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = rdr.GetString(rdr.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = rdr.GetString(rdr.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = rdr.GetString(rdr.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = rdr.GetString(rdr.GetOrdinal("OutSourced")),
                                ReportingYear = rdr.GetString(rdr.GetOrdinal("ReportingYear")),
                                TransactionDateTime = rdr.GetDateTime(rdr.GetOrdinal("TransactionDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                // Closes the connection explicitly before returning; the using declaration would
                // also dispose it at the end of the method.
                cnn.Close();
                sb = null;
                // Returns either the mapped row or the empty default model from the start of the
                // method.
                return dbObj;

            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Same lookup as the by-year getter, narrowed to one Parent and ProfessionDesignation
        /// within a year. The position argument is matched against the ProfessionDesignation
        /// column.
        /// </summary>
        public StaffingPatternOthersDbModel GetStaffingPatternOthersByParentPosition(string parent, string position, string year)
        {
            try
            {
                // Returned unchanged when no row matches all three values.
                StaffingPatternOthersDbModel dbObj = new StaffingPatternOthersDbModel();
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohStaffingPatternOthers ");
                // All three filters must match exactly. For example, parent "A", position "B" and
                // year "2020" returns only a row holding exactly those three values.
                sb.Append("WHERE HfHudCode IS NOT NULL AND Parent = @Parent AND ProfessionDesignation = @ProfessionDesignation AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // Each argument falls back to an empty string so that a null argument still
                // produces a supplied parameter.
                cmd.Parameters.AddWithValue("@Parent", parent ?? String.Empty);
                cmd.Parameters.AddWithValue("@ProfessionDesignation", position ?? String.Empty);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? String.Empty);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // If more than one row matches the combination, only the first one read is
                        // returned.
                        if (rdr.Read())
                        {
                            // Column-to-property mapping identical to
                            // GetStaffingPatternOthersByYear; a NULL in any GetString or
                            // GetDateTime column throws here.
                            dbObj = new StaffingPatternOthersDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                Parent = rdr.GetString(rdr.GetOrdinal("Parent")),
                                ProfessionDesignation = rdr.GetString(rdr.GetOrdinal("ProfessionDesignation")),
                                SpecialtyBoardCertified = rdr.GetString(rdr.GetOrdinal("SpecialtyBoardCertified")),
                                Fulltime40Permanent = rdr.GetString(rdr.GetOrdinal("Fulltime40Permanent")),
                                Fulltime40Contractual = rdr.GetString(rdr.GetOrdinal("Fulltime40Contractual")),
                                ParttimePermanent = rdr.GetString(rdr.GetOrdinal("ParttimePermanent")),
                                ParttimeContractual = rdr.GetString(rdr.GetOrdinal("ParttimeContractual")),
                                ActiveRotatingAffiliate = rdr.GetString(rdr.GetOrdinal("ActiveRotatingAffiliate")),
                                OutSourced = rdr.GetString(rdr.GetOrdinal("OutSourced")),
                                ReportingYear = rdr.GetString(rdr.GetOrdinal("ReportingYear")),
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
                sb = null;
                // The caller receives a new default model when nothing matched, otherwise the
                // first matching row.
                return dbObj;  
            }
            catch (Exception ex) { throw ex; }
        }

        //setters
        public int AddStaffingPatternOthers(StaffingPatternOthersDbModel dbObj)
        {
            // Inserts one staffing-pattern row and returns the identity value the database
            // generated for it. Id is not sent, so the table is expected to assign it.
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO REPORTS..tbDohStaffingPatternOthers ");
                // The column list and the VALUES list below are matched by position, so a column
                // added to one must be added to the other in the same place.
                sb.Append("(HfHudCode, Parent, ProfessionDesignation, SpecialtyBoardCertified, Fulltime40Permanent, Fulltime40Contractual, ParttimePermanent, ParttimeContractual, ActiveRotatingAffiliate, OutSourced, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @Parent, @ProfessionDesignation, @SpecialtyBoardCertified, @Fulltime40Permanent, @Fulltime40Contractual, @ParttimePermanent, @ParttimeContractual, @ActiveRotatingAffiliate, @OutSourced, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY runs in the same batch and scope as the INSERT, so it returns the
                // identity generated by this insert and not one created by another session.
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);

                // AddWithValue infers each SQL type from the .NET value. Unlike the getters, these
                // properties are not coalesced, so a null property value leaves its parameter
                // unsupplied and the command fails.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@Parent", dbObj.Parent);
                cmd.Parameters.AddWithValue("@ProfessionDesignation", dbObj.ProfessionDesignation);
                cmd.Parameters.AddWithValue("@SpecialtyBoardCertified", dbObj.SpecialtyBoardCertified);
                cmd.Parameters.AddWithValue("@Fulltime40Permanent", dbObj.Fulltime40Permanent);
                cmd.Parameters.AddWithValue("@Fulltime40Contractual", dbObj.Fulltime40Contractual);
                cmd.Parameters.AddWithValue("@ParttimePermanent", dbObj.ParttimePermanent);
                cmd.Parameters.AddWithValue("@ParttimeContractual", dbObj.ParttimeContractual);
                cmd.Parameters.AddWithValue("@ActiveRotatingAffiliate", dbObj.ActiveRotatingAffiliate);
                cmd.Parameters.AddWithValue("@OutSourced", dbObj.OutSourced);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                // The DateTime properties are sent as-is. A default DateTime value (year 1) would
                // be passed to the database unchanged.
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT produces no result set, so ExecuteScalar returns the first column of
                // the SELECT SCOPE_IDENTITY() row. That value is a numeric type rather than an
                // int.
                object id = cmd.ExecuteScalar();
                cnn.Close();
                // The numeric identity is turned into text and parsed. For example, an identity of
                // 57 becomes "57" and is returned as 57. A DBNull would become "" and make
                // int.Parse throw a FormatException.
                return int.Parse(id.ToString());
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Overwrites every column of the row whose Id matches dbObj.Id, provided that row's
        /// HfHudCode is not null. All sixteen columns are set from the model, so any property left
        /// at its default is written over the stored value.
        /// </summary>
        public int UpdateStaffingPatternOthers(StaffingPatternOthersDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();

                // The SET clause is built one column at a time. String.Format is given no
                // arguments and no braces, so each fragment is appended exactly as written.
                sb.Append("UPDATE REPORTS..tbDohStaffingPatternOthers ");
                // The fragments are joined with commas and no spaces, as in "HfHudCode =
                // @HfHudCode,Parent = @Parent", which SQL Server accepts.
                sb.Append(String.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(String.Format("Parent = @Parent,"));
                sb.Append(String.Format("ProfessionDesignation = @ProfessionDesignation,"));
                sb.Append(String.Format("SpecialtyBoardCertified = @SpecialtyBoardCertified,"));
                sb.Append(String.Format("Fulltime40Permanent = @Fulltime40Permanent,"));
                sb.Append(String.Format("Fulltime40Contractual = @Fulltime40Contractual,"));
                sb.Append(String.Format("ParttimePermanent = @ParttimePermanent,"));
                sb.Append(String.Format("ParttimeContractual = @ParttimeContractual,"));
                sb.Append(String.Format("ActiveRotatingAffiliate = @ActiveRotatingAffiliate,"));
                sb.Append(String.Format("OutSourced = @OutSourced,"));
                sb.Append(String.Format("ReportingYear = @ReportingYear,"));
                sb.Append(String.Format("TransactionDateTime = @TransactionDateTime,"));
                sb.Append(String.Format("Draft = @Draft, "));
                sb.Append(String.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(String.Format("Version = @Version, "));
                // The trailing space here keeps this fragment from running into the WHERE keyword;
                // without it the text would read "@InsertDateTimeWHERE" and fail to parse.
                sb.Append(String.Format("InsertDateTime = @InsertDateTime "));
                // HfHudCode is both assigned and tested in this statement. The WHERE clause tests
                // the value already stored in the row, not the new one being written.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // Parameters are bound by name, so adding @Id before the SET parameters has no
                // effect on which placeholder it fills.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@Parent", dbObj.Parent);
                cmd.Parameters.AddWithValue("@ProfessionDesignation", dbObj.ProfessionDesignation);
                cmd.Parameters.AddWithValue("@SpecialtyBoardCertified", dbObj.SpecialtyBoardCertified);
                cmd.Parameters.AddWithValue("@Fulltime40Permanent", dbObj.Fulltime40Permanent);
                cmd.Parameters.AddWithValue("@Fulltime40Contractual", dbObj.Fulltime40Contractual);
                cmd.Parameters.AddWithValue("@ParttimePermanent", dbObj.ParttimePermanent);
                cmd.Parameters.AddWithValue("@ParttimeContractual", dbObj.ParttimeContractual);
                cmd.Parameters.AddWithValue("@ActiveRotatingAffiliate", dbObj.ActiveRotatingAffiliate);
                cmd.Parameters.AddWithValue("@OutSourced", dbObj.OutSourced);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // ExecuteNonQuery returns the number of rows changed, which is 0 when no row with
                // this Id and a non-null HfHudCode exists.
                int rtn = cmd.ExecuteNonQuery();
                cnn.Close();
                // The method returns the Id the caller passed in, not the affected-row count, so
                // the result is the same whether or not a row was updated.
                return dbObj.Id;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region SUBMITTED REPORTS

        //setters
        public int AddSubmittedReports(SubmittedReportDbModel dbObj)
        {
            // Inserts one submitted-report record and returns its generated identity. The column
            // here is spelled HfhudCode, unlike the HfHudCode used by the other tables in this
            // class.
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO REPORTS..tbDohSubmittedReport ");
                sb.Append("(HfhudCode, ReportingYear, ReportingStatus, ReportedBy, Designation, Section, Department, DateReported, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfhudCode, @ReportingYear, @ReportingStatus, @ReportedBy, @Designation, @Section, @Department, @DateReported, @InsertDateTime) ");
                // Same pattern as the other inserts: the identity of this row is selected in the
                // same batch so that ExecuteScalar can return it.
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);

                cmd.Parameters.AddWithValue("@HfhudCode", dbObj.HfhudCode);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportingStatus", dbObj.ReportingStatus);
                cmd.Parameters.AddWithValue("@ReportedBy", dbObj.ReportedBy);
                cmd.Parameters.AddWithValue("@Designation", dbObj.Designation);
                cmd.Parameters.AddWithValue("@Section", dbObj.Section);
                cmd.Parameters.AddWithValue("@Department", dbObj.Department);
                cmd.Parameters.AddWithValue("@DateReported", dbObj.DateReported);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                object id = cmd.ExecuteScalar();
                cnn.Close();
                // Parses the numeric identity through its string form; a missing identity (DBNull)
                // would throw a FormatException here.
                return int.Parse(id.ToString());
            }
            catch (Exception ex) { throw ex; }
        }


        //getters
        public IEnumerable<DohReportsDbModel> GetDohReportsListByYear(string year)
        {
            // Lists every row of the vwDohReports view for one reporting year, projecting only the
            // table name, description, year and status of each report.
            try
            {
                // This stays null when the query returns no rows, so callers must check for null
                // before enumerating.
                List<DohReportsDbModel> lst = null;
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                // vwDohReports is a view, so this method only reads; it has no matching insert or
                // update in this class.
                sb.Append("SELECT * FROM REPORTS..vwDohReports ");
                sb.Append("WHERE ReportingYear = @ReportingYear");
                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // A null year is sent as an empty string so that the parameter is always supplied.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? String.Empty);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // The list is created only after HasRows confirms at least one row, which
                        // is why an empty result produces null and not an empty list.
                        lst = new List<DohReportsDbModel>();

                        // Unlike the single-row getters, this loop maps every matching row, in the
                        // order the server returns them.
                        while (rdr.Read())
                        {
                            // "Table" is read as an ordinary column name here. Each of the four
                            // columns is read with GetString, so a NULL in any of them throws.
                            lst.Add(new DohReportsDbModel
                            {
                                Table = rdr.GetString(rdr.GetOrdinal("Table")),
                                Description = rdr.GetString(rdr.GetOrdinal("Description")),
                                ReportingYear = rdr.GetString(rdr.GetOrdinal("ReportingYear")),
                                ReportingStatus = rdr.GetString(rdr.GetOrdinal("ReportingStatus"))
                            });
                        }
                    }
                }
                cnn.Close();
                sb = null;
                // The return is null or a list with at least one item; it is never an empty list.
                return lst;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Returns the first submitted-report row for the year. This query has no HfhudCode IS NOT
        /// NULL filter, unlike the other tables, and it returns an empty default model when no row
        /// exists.
        /// </summary>
        public SubmittedReportDbModel GetSubmittedReportByYear(string year)
        {
            try
            {
                // An empty model is returned unchanged when no submission exists for the year.
                SubmittedReportDbModel dbObj = new SubmittedReportDbModel();
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohSubmittedReport ");
                sb.Append("WHERE ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // An empty string stands in for a null year.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? String.Empty);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // A single Read is made, so only one submission per year is ever returned,
                        // even if several rows share that year.
                        if (rdr.Read())
                        {
                            // HfhudCode is read with GetString rather than through the indexer, so
                            // a NULL code in this table throws instead of becoming an empty
                            // string.
                            dbObj = new SubmittedReportDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfhudCode = rdr.GetString(rdr.GetOrdinal("HfhudCode")),
                                ReportingYear = rdr.GetString(rdr.GetOrdinal("ReportingYear")),
                                ReportingStatus = rdr.GetString(rdr.GetOrdinal("ReportingStatus")),
                                ReportedBy = rdr.GetString(rdr.GetOrdinal("ReportedBy")),
                                Designation = rdr.GetString(rdr.GetOrdinal("Designation")),
                                Section = rdr.GetString(rdr.GetOrdinal("Section")),
                                Department = rdr.GetString(rdr.GetOrdinal("Department")),
                                DateReported = rdr.GetDateTime(rdr.GetOrdinal("DateReported")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sb = null;
                // This is either the first submission found for the year or the empty default
                // model.
                return dbObj;
            }
            catch (Exception ex) { throw ex; }
        }



        #endregion
        #region SUMMARY OF PATIENTS

        //getters
        public IEnumerable<SummaryOfPatientsDbModel> GetSummaryOfPatientsList()
        {
            // Returns every summary-of-patients row with a non-null HfHudCode across all years.
            // There is no paging, so the whole table is read into memory.
            try
            {
                // Left null when the table has no qualifying rows.
                List<SummaryOfPatientsDbModel> lst = null;
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohSummaryOfPatients ");
                sb.Append("WHERE HfHudCode IS NOT NULL");

                // The command has no parameters because the only filter is the constant IS NOT
                // NULL test.
                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // The list is allocated only once rows are known to exist.
                        lst = new List<SummaryOfPatientsDbModel>();

                        while (rdr.Read())
                        {
                            // The totals and ReportingYear are read through the indexer with
                            // ToString, so a NULL becomes "" and a numeric column arrives as its
                            // text form (a stored 12 becomes "12"). The date, flag and integer
                            // columns use the typed getters and throw on NULL.
                            lst.Add(new SummaryOfPatientsDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                TotalInPatients = rdr["TotalInPatients"].ToString(),
                                TotalNewborn = rdr["TotalNewborn"].ToString(),
                                TotalDischarges = rdr["TotalDischarges"].ToString(),
                                TotalPad = rdr["TotalPad"].ToString(),
                                TotalIbd = rdr["TotalIbd"].ToString(),
                                TotalInpatientTransTo = rdr["TotalInpatientTransTo"].ToString(),
                                TotalInpatientTransFrom = rdr["TotalInpatientTransFrom"].ToString(),
                                TotalPatientsRemaining = rdr["TotalPatientsRemaining"].ToString(),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                ReportedDateTime = rdr.GetDateTime(rdr.GetOrdinal("ReportedDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                cnn.Close();
                sb = null;
                // The result is null when the table has no qualifying rows, otherwise the full
                // list.
                return lst;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Same as GetSummaryOfPatientsList with an added ReportingYear filter; every matching row
        /// for the year is returned.
        /// </summary>
        public IEnumerable<SummaryOfPatientsDbModel> GetSummaryOfPatientsListByYear(string year)
        {
            try
            {
                // Null is the "nothing found" result for this list as well.
                List<SummaryOfPatientsDbModel> lst = null;
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohSummaryOfPatients ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                // A null year is sent as an empty string so the parameter is still supplied.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? String.Empty);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        lst = new List<SummaryOfPatientsDbModel>();

                        // Every row for the year is mapped, not only the first.
                        while (rdr.Read())
                        {
                            lst.Add(new SummaryOfPatientsDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                TotalInPatients = rdr["TotalInPatients"].ToString(),
                                TotalNewborn = rdr["TotalNewborn"].ToString(),
                                TotalDischarges = rdr["TotalDischarges"].ToString(),
                                TotalPad = rdr["TotalPad"].ToString(),
                                TotalIbd = rdr["TotalIbd"].ToString(),
                                TotalInpatientTransTo = rdr["TotalInpatientTransTo"].ToString(),
                                TotalInpatientTransFrom = rdr["TotalInpatientTransFrom"].ToString(),
                                TotalPatientsRemaining = rdr["TotalPatientsRemaining"].ToString(),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                ReportedDateTime = rdr.GetDateTime(rdr.GetOrdinal("ReportedDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            });
                        }
                    }
                }
                cnn.Close();
                sb = null;
                // The result is null or a non-empty list of that year's rows.
                return lst;
            }
            catch (Exception ex) { throw ex; }
        }

        //setters
        public int AddSummaryOfPatients(SummaryOfPatientsDbModel dbObj)
        {
            // Inserts one summary-of-patients row and returns its generated identity. The caller's
            // Id is ignored because the table assigns it.
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO REPORTS..tbDohSummaryOfPatients ");
                // The fifteen columns here and the fifteen placeholders in VALUES must stay in the
                // same order.
                sb.Append("(HfHudCode, TotalInPatients, TotalNewborn, TotalDischarges, TotalPad, TotalIbd, TotalInpatientTransTo, TotalInpatientTransFrom, TotalPatientsRemaining, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @TotalInPatients, @TotalNewborn, @TotalDischarges, @TotalPad, @TotalIbd, @TotalInpatientTransTo, @TotalInpatientTransFrom, @TotalPatientsRemaining, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY is read in the same batch, so it is the identity of this INSERT.
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);

                // The totals are passed as whatever type the model holds. Null properties are not
                // converted to DBNull, so a null value leaves that parameter unsupplied.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalInPatients", dbObj.TotalInPatients);
                cmd.Parameters.AddWithValue("@TotalNewborn", dbObj.TotalNewborn);
                cmd.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                cmd.Parameters.AddWithValue("@TotalPad", dbObj.TotalPad);
                cmd.Parameters.AddWithValue("@TotalIbd", dbObj.TotalIbd);
                cmd.Parameters.AddWithValue("@TotalInpatientTransTo", dbObj.TotalInpatientTransTo);
                cmd.Parameters.AddWithValue("@TotalInpatientTransFrom", dbObj.TotalInpatientTransFrom);
                cmd.Parameters.AddWithValue("@TotalPatientsRemaining", dbObj.TotalPatientsRemaining);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                object id = cmd.ExecuteScalar();
                cnn.Close();
                // A numeric identity such as 103 is stringified and parsed back to 103.
                return int.Parse(id.ToString());
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Overwrites all columns of the summary row with dbObj.Id, provided its stored HfHudCode
        /// is not null, and returns dbObj.Id whether or not any row changed.
        /// </summary>
        public int UpdateSummaryOfPatients(SummaryOfPatientsDbModel dbObj)
        {
            try
            {
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();

                // Built the same way as UpdateStaffingPatternOthers: comma-joined fragments with
                // no extra spaces between the assignments.
                sb.Append("UPDATE REPORTS..tbDohSummaryOfPatients ");
                sb.Append(String.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(String.Format("TotalInPatients = @TotalInPatients,"));
                sb.Append(String.Format("TotalNewborn = @TotalNewborn,"));
                sb.Append(String.Format("TotalDischarges = @TotalDischarges,"));
                sb.Append(String.Format("TotalPad = @TotalPad,"));
                sb.Append(String.Format("TotalIbd = @TotalIbd,"));
                sb.Append(String.Format("TotalInpatientTransTo = @TotalInpatientTransTo,"));
                sb.Append(String.Format("TotalInpatientTransFrom = @TotalInpatientTransFrom,"));
                sb.Append(String.Format("TotalPatientsRemaining = @TotalPatientsRemaining,"));
                sb.Append(String.Format("ReportingYear = @ReportingYear,"));
                sb.Append(String.Format("ReportedDateTime = @ReportedDateTime, "));
                sb.Append(String.Format("Draft = @Draft, "));
                sb.Append(String.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(String.Format("Version = @Version, "));
                // The trailing space separates this assignment from the WHERE keyword appended
                // next.
                sb.Append(String.Format("InsertDateTime = @InsertDateTime "));
                // The stored HfHudCode must be non-null for the row to be updated; otherwise
                // ExecuteNonQuery reports 0 rows.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));


                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalInPatients", dbObj.TotalInPatients);
                cmd.Parameters.AddWithValue("@TotalNewborn", dbObj.TotalNewborn);
                cmd.Parameters.AddWithValue("@TotalDischarges", dbObj.TotalDischarges);
                cmd.Parameters.AddWithValue("@TotalPad", dbObj.TotalPad);
                cmd.Parameters.AddWithValue("@TotalIbd", dbObj.TotalIbd);
                cmd.Parameters.AddWithValue("@TotalInpatientTransTo", dbObj.TotalInpatientTransTo);
                cmd.Parameters.AddWithValue("@TotalInpatientTransFrom", dbObj.TotalInpatientTransFrom);
                cmd.Parameters.AddWithValue("@TotalPatientsRemaining", dbObj.TotalPatientsRemaining);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @Id is bound last here and first in the other update; because binding is by
                // name, the order makes no difference.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                int rtn = cmd.ExecuteNonQuery();
                cnn.Close();
                // Returns the caller's Id rather than the affected-row count held in rtn.
                return dbObj.Id;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Looks up one summary row by its Id. Unlike the other single-row getters, this returns
        /// null when no row matches.
        /// </summary>
        public SummaryOfPatientsDbModel GetSummaryOfPatientsId(int id)
        {
            try
            {
                // Starts as null, so "not found" is signalled by null rather than by an empty
                // model.
                SummaryOfPatientsDbModel dbObj = null;
                using SqlConnection cnn = new SqlConnection(_connectionString);
                cnn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohSummaryOfPatients ");
                // The integer is written into the SQL text as a quoted literal instead of being
                // passed as a parameter. For example, id 42 produces "Id = '42'", which SQL Server
                // converts to a number to compare with the integer Id column.
                sb.Append(String.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                // No parameters are added, since the Id is already part of the command text.
                SqlCommand cmd = new SqlCommand(sb.ToString(), cnn);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        // Id is expected to identify at most one row, and only the first row is
                        // read in any case.
                        if (rdr.Read())
                        {
                            // Same mapping as the list getters: the indexer-read columns give ""
                            // for NULL, while the typed getters throw.
                            dbObj = new SummaryOfPatientsDbModel
                            {
                                Id = rdr.GetInt32(rdr.GetOrdinal("Id")),
                                HfHudCode = rdr["HfHudCode"].ToString(),
                                TotalInPatients = rdr["TotalInPatients"].ToString(),
                                TotalNewborn = rdr["TotalNewborn"].ToString(),
                                TotalDischarges = rdr["TotalDischarges"].ToString(),
                                TotalPad = rdr["TotalPad"].ToString(),
                                TotalIbd = rdr["TotalIbd"].ToString(),
                                TotalInpatientTransTo = rdr["TotalInpatientTransTo"].ToString(),
                                TotalInpatientTransFrom = rdr["TotalInpatientTransFrom"].ToString(),
                                TotalPatientsRemaining = rdr["TotalPatientsRemaining"].ToString(),
                                ReportingYear = rdr["ReportingYear"].ToString(),
                                ReportedDateTime = rdr.GetDateTime(rdr.GetOrdinal("ReportedDateTime")),
                                Draft = rdr.GetBoolean(rdr.GetOrdinal("Draft")),
                                DraftDateTime = rdr.GetDateTime(rdr.GetOrdinal("DraftDateTime")),
                                Version = rdr.GetInt32(rdr.GetOrdinal("Version")),
                                InsertDateTime = rdr.GetDateTime(rdr.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                cnn.Close();
                sb = null;
                // Returns the mapped row, or null if no row has that Id with a non-null HfHudCode.
                return dbObj;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
    }
}
