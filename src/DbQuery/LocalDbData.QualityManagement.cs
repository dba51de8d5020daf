/*
 * Stores and loads rows of two REPORTS tables through plain ADO.NET.
 * tbDohOperationsMortalityDeaths holds a wide row of string count columns, looked up by icd10code
 * and ReportingYear. tbDohQualityManagement holds one record per entry, with validity dates. Each
 * method stands alone: it opens its own SqlConnection from _connectionString, builds SQL in a
 * StringBuilder, binds values with AddWithValue, maps reader columns by name onto a model and
 * closes the connection, so calls need no order. Reads and updates use only rows whose HfHudCode
 * is non-null, except GetEmrQualityManagementListByYear, which reads the null-HfHudCode rows or,
 * when _fetchDataSource is "SP", a stored procedure.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace BelriVik.Library.DbQuery {
    public partial class LocalDbData: ILocalDbData
    {
        #region "Operation/Mortality/Deaths"
        /// <summary>
        /// Returns the first row matching both icd10code and ReportingYear. Any further matching
        /// rows are ignored. When nothing matches, the caller gets a freshly constructed model
        /// rather than null.
        /// </summary>
        public OperationsMortalityDeathsDbModel GetOperationsMortalityDeathsByIcdCode(string icdCode, string year)
        {
            try
            {
                // Created up front so the method returns a non-null object when the query yields
                // no row. When a row is read, this object is replaced by a new one rather than
                // filled in.
                OperationsMortalityDeathsDbModel data = new OperationsMortalityDeathsDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                // The using declaration disposes the connection when the method exits, also when
                // opening, executing or mapping throws, so the explicit Close further down is not
                // the only release.
                conn.Open();

                StringBuilder sb = new StringBuilder();

                // The trailing space separates the table name from the WHERE clause appended next.
                // Without it the text would run together into
                // ...tbDohOperationsMortalityDeathsWHERE and fail to parse.
                sb.Append("SELECT * FROM REPORTS..tbDohOperationsMortalityDeaths ");
                // Rows with a null HfHudCode are excluded here and in
                // UpdateOperationsMortalityDeaths, so such rows can neither be read nor changed
                // through these methods.
                sb.Append("WHERE HfHudCode IS NOT NULL AND icd10code = @icd10code AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                // Null arguments are turned into empty strings because a SqlParameter whose Value
                // is null is treated as not supplied, and the server then rejects the command.
                // With an empty string the query runs and matches only rows whose column compares
                // equal to it.
                cmd.Parameters.AddWithValue("@icd10code", icdCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Columns are looked up by name, so the mapping does not depend on the column
                // order of SELECT *. Every named column must exist in the result, or GetOrdinal
                // and the indexer throw.
                using (SqlDataReader reader = cmd.ExecuteReader()) {
                    if (reader.HasRows)
                    {
                        // Only one Read is made, so the row the server returns first wins. There
                        // is no ORDER BY, so when several rows match, which one comes first is not
                        // fixed.
                        if (reader.Read()) {
                            // String columns go through ToString, which turns a database NULL into
                            // an empty string. The typed getters for Id, TransactionDateTime,
                            // Draft, DraftDateTime, Version and InsertDateTime throw on NULL, so
                            // those columns must be populated in any row this reads.
                            data = new OperationsMortalityDeathsDbModel() {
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
                                TransactionDateTime = reader.GetDateTime(reader.GetOrdinal("TransactionDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }
                // Close runs only on the success path. On the exception path the using declaration
                // still disposes the connection.
                conn.Close();
                sb = null;

                return data;

            }
            catch (Exception ex)
            {
                // The catch adds no handling: an exception from opening, executing or mapping
                // propagates to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// Inserts one row built from every model property except Id and returns the identity value
        /// the database assigned to it. Values are stored as given; nothing here derives msubtotal,
        /// fsubtotal or grandtotal from the other counts.
        /// </summary>
        public int AddOperationsMortalityDeaths(OperationsMortalityDeathsDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                // The column list and the VALUES list must keep the same length and order. Adding
                // a column means adding the name here, the matching @ placeholder below and an
                // AddWithValue call.
                sb.Append("INSERT INTO REPORTS..tbDohOperationsMortalityDeaths ");
                sb.Append("(HfHudCode, icd10desc, munder1, funder1, m1to4, f1to4, m5to9, f5to9, m10to14, f10to14, m15to19, f15to19, m20to24, f20to24, m25to29, ");
                sb.Append("f25to29, m30to34, f30to34, m35to39, f35to39, m40to44, f40to44, m45to49, f45to49, m50to54, f50to54, m55to59, f55to59, m60to64, f60to64, ");
                sb.Append("m65to69, f65to69, m70over, f70over, msubtotal, fsubtotal, grandtotal, icd10code, icd10category, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @icd10desc, @munder1, @funder1, @m1to4, @f1to4, @m5to9, @f5to9, @m10to14, @f10to14, @m15to19, @f15to19, @m20to24, @f20to24, @m25to29, ");
                sb.Append("@f25to29, @m30to34, @f30to34, @m35to39, @f35to39, @m40to44, @f40to44, @m45to49, @f45to49, @m50to54, @f50to54, @m55to59, @f55to59, @m60to64, @f60to64, ");
                sb.Append("@m65to69, @f65to69, @m70over, @f70over, @msubtotal, @fsubtotal, @grandtotal, @icd10code, @icd10category, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SELECT SCOPE_IDENTITY() runs in the same batch and therefore returns the
                // identity produced by this INSERT in this scope, not one produced by another
                // session or by a trigger.
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                // Each value is bound as given, with its SQL type inferred from the .NET type. A
                // property left null leaves its parameter without a value, and the server then
                // rejects the whole insert, so every string property must be non-null.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@icd10desc", dbObj.icd10desc);
                cmd.Parameters.AddWithValue("@munder1", dbObj.munder1);
                cmd.Parameters.AddWithValue("@funder1", dbObj.funder1);
                cmd.Parameters.AddWithValue("@m1to4", dbObj.m1to4);
                cmd.Parameters.AddWithValue("@f1to4", dbObj.f1to4);
                cmd.Parameters.AddWithValue("@m5to9", dbObj.m5to9);
                cmd.Parameters.AddWithValue("@f5to9", dbObj.f5to9);
                cmd.Parameters.AddWithValue("@m10to14", dbObj.m10to14);
                cmd.Parameters.AddWithValue("@f10to14", dbObj.f10to14);
                cmd.Parameters.AddWithValue("@m15to19", dbObj.m15to19);
                cmd.Parameters.AddWithValue("@f15to19", dbObj.f15to19);
                cmd.Parameters.AddWithValue("@m20to24", dbObj.m20to24);
                cmd.Parameters.AddWithValue("@f20to24", dbObj.f20to24);
                cmd.Parameters.AddWithValue("@m25to29", dbObj.m25to29);
                cmd.Parameters.AddWithValue("@f25to29", dbObj.f25to29);
                cmd.Parameters.AddWithValue("@m30to34", dbObj.m30to34);
                cmd.Parameters.AddWithValue("@f30to34", dbObj.f30to34);
                cmd.Parameters.AddWithValue("@m35to39", dbObj.m35to39);
                cmd.Parameters.AddWithValue("@f35to39", dbObj.f35to39);
                cmd.Parameters.AddWithValue("@m40to44", dbObj.m40to44);
                cmd.Parameters.AddWithValue("@f40to44", dbObj.f40to44);
                cmd.Parameters.AddWithValue("@m45to49", dbObj.m45to49);
                cmd.Parameters.AddWithValue("@f45to49", dbObj.f45to49);
                cmd.Parameters.AddWithValue("@m50to54", dbObj.m50to54);
                cmd.Parameters.AddWithValue("@f50to54", dbObj.f50to54);
                cmd.Parameters.AddWithValue("@m55to59", dbObj.m55to59);
                cmd.Parameters.AddWithValue("@f55to59", dbObj.f55to59);
                cmd.Parameters.AddWithValue("@m60to64", dbObj.m60to64);
                cmd.Parameters.AddWithValue("@f60to64", dbObj.f60to64);
                cmd.Parameters.AddWithValue("@m65to69", dbObj.m65to69);
                cmd.Parameters.AddWithValue("@f65to69", dbObj.f65to69);
                cmd.Parameters.AddWithValue("@m70over", dbObj.m70over);
                cmd.Parameters.AddWithValue("@f70over", dbObj.f70over);
                cmd.Parameters.AddWithValue("@msubtotal", dbObj.msubtotal);
                cmd.Parameters.AddWithValue("@fsubtotal", dbObj.fsubtotal);
                cmd.Parameters.AddWithValue("@grandtotal", dbObj.grandtotal);
                cmd.Parameters.AddWithValue("@icd10code", dbObj.icd10code);
                cmd.Parameters.AddWithValue("@icd10category", dbObj.icd10category);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar returns the first column of the first row of the first result set.
                // The INSERT produces no result set, so the value returned is the SCOPE_IDENTITY
                // value.
                object result = cmd.ExecuteScalar();
                conn.Close();

                // SCOPE_IDENTITY comes back as a decimal, so it is converted through its text: an
                // identity of 1234 gives "1234", which int.Parse turns into 1234. If no identity
                // was produced the value is DBNull, whose text is empty, and int.Parse throws a
                // FormatException.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Overwrites every column of the row with the given Id, including Version and
        /// InsertDateTime, with the model's values. A caller must therefore pass the full current
        /// record, not only the changed fields.
        /// </summary>
        public int UpdateOperationsMortalityDeaths(OperationsMortalityDeathsDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder sb = new StringBuilder();

                // The SET fragments are joined without spaces after the commas, which SQL accepts.
                // The last assignment ends in a space so that the following WHERE does not fuse
                // with @InsertDateTime.
                sb.Append("UPDATE REPORTS..tbDohOperationsMortalityDeaths ");
                // string.Format is called with no arguments, so each call returns its text
                // unchanged. A brace added to any of these fragments would be read as a format
                // item and make the call throw.
                sb.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(string.Format("icd10desc = @icd10desc,"));
                sb.Append(string.Format("munder1 = @munder1,"));
                sb.Append(string.Format("funder1 = @funder1,"));
                sb.Append(string.Format("m1to4 = @m1to4,"));
                sb.Append(string.Format("f1to4 = @f1to4,"));
                sb.Append(string.Format("m5to9 = @m5to9,"));
                sb.Append(string.Format("f5to9 = @f5to9,"));
                sb.Append(string.Format("m10to14 = @m10to14,"));
                sb.Append(string.Format("f10to14 = @f10to14,"));
                sb.Append(string.Format("m15to19 = @m15to19,"));
                sb.Append(string.Format("f15to19 = @f15to19,"));
                sb.Append(string.Format("m20to24 = @m20to24,"));
                sb.Append(string.Format("f20to24 = @f20to24,"));
                sb.Append(string.Format("m25to29 = @m25to29,"));
                sb.Append(string.Format("f25to29 = @f25to29,"));
                sb.Append(string.Format("m30to34 = @m30to34,"));
                sb.Append(string.Format("f30to34 = @f30to34,"));
                sb.Append(string.Format("m35to39 = @m35to39,"));
                sb.Append(string.Format("f35to39 = @f35to39,"));
                sb.Append(string.Format("m40to44 = @m40to44,"));
                sb.Append(string.Format("f40to44 = @f40to44,"));
                sb.Append(string.Format("m45to49 = @m45to49,"));
                sb.Append(string.Format("f45to49 = @f45to49,"));
                sb.Append(string.Format("m50to54 = @m50to54,"));
                sb.Append(string.Format("f50to54 = @f50to54,"));
                sb.Append(string.Format("m55to59 = @m55to59,"));
                sb.Append(string.Format("f55to59 = @f55to59,"));
                sb.Append(string.Format("m60to64 = @m60to64,"));
                sb.Append(string.Format("f60to64 = @f60to64,"));
                sb.Append(string.Format("m65to69 = @m65to69,"));
                sb.Append(string.Format("f65to69 = @f65to69,"));
                sb.Append(string.Format("m70over = @m70over,"));
                sb.Append(string.Format("f70over = @f70over,"));
                sb.Append(string.Format("msubtotal = @msubtotal,"));
                sb.Append(string.Format("fsubtotal = @fsubtotal,"));
                sb.Append(string.Format("grandtotal = @grandtotal,"));
                sb.Append(string.Format("icd10code = @icd10code,"));
                sb.Append(string.Format("icd10category = @icd10category,"));
                sb.Append(string.Format("ReportingYear = @ReportingYear, "));
                sb.Append(string.Format("TransactionDateTime = @TransactionDateTime, "));
                sb.Append(string.Format("Draft = @Draft, "));
                sb.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(string.Format("Version = @Version, "));
                sb.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // A row whose stored HfHudCode is null is never updated, even when its Id matches.
                // The filter is evaluated against the stored row, so the new @HfHudCode value does
                // not affect which row is chosen.
                sb.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                // SqlClient binds parameters by name, so the order of these calls does not matter.
                // @Id appears only in the WHERE clause.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@icd10desc", dbObj.icd10desc);
                cmd.Parameters.AddWithValue("@munder1", dbObj.munder1);
                cmd.Parameters.AddWithValue("@funder1", dbObj.funder1);
                cmd.Parameters.AddWithValue("@m1to4", dbObj.m1to4);
                cmd.Parameters.AddWithValue("@f1to4", dbObj.f1to4);
                cmd.Parameters.AddWithValue("@m5to9", dbObj.m5to9);
                cmd.Parameters.AddWithValue("@f5to9", dbObj.f5to9);
                cmd.Parameters.AddWithValue("@m10to14", dbObj.m10to14);
                cmd.Parameters.AddWithValue("@f10to14", dbObj.f10to14);
                cmd.Parameters.AddWithValue("@m15to19", dbObj.m15to19);
                cmd.Parameters.AddWithValue("@f15to19", dbObj.f15to19);
                cmd.Parameters.AddWithValue("@m20to24", dbObj.m20to24);
                cmd.Parameters.AddWithValue("@f20to24", dbObj.f20to24);
                cmd.Parameters.AddWithValue("@m25to29", dbObj.m25to29);
                cmd.Parameters.AddWithValue("@f25to29", dbObj.f25to29);
                cmd.Parameters.AddWithValue("@m30to34", dbObj.m30to34);
                cmd.Parameters.AddWithValue("@f30to34", dbObj.f30to34);
                cmd.Parameters.AddWithValue("@m35to39", dbObj.m35to39);
                cmd.Parameters.AddWithValue("@f35to39", dbObj.f35to39);
                cmd.Parameters.AddWithValue("@m40to44", dbObj.m40to44);
                cmd.Parameters.AddWithValue("@f40to44", dbObj.f40to44);
                cmd.Parameters.AddWithValue("@m45to49", dbObj.m45to49);
                cmd.Parameters.AddWithValue("@f45to49", dbObj.f45to49);
                cmd.Parameters.AddWithValue("@m50to54", dbObj.m50to54);
                cmd.Parameters.AddWithValue("@f50to54", dbObj.f50to54);
                cmd.Parameters.AddWithValue("@m55to59", dbObj.m55to59);
                cmd.Parameters.AddWithValue("@f55to59", dbObj.f55to59);
                cmd.Parameters.AddWithValue("@m60to64", dbObj.m60to64);
                cmd.Parameters.AddWithValue("@f60to64", dbObj.f60to64);
                cmd.Parameters.AddWithValue("@m65to69", dbObj.m65to69);
                cmd.Parameters.AddWithValue("@f65to69", dbObj.f65to69);
                cmd.Parameters.AddWithValue("@m70over", dbObj.m70over);
                cmd.Parameters.AddWithValue("@f70over", dbObj.f70over);
                cmd.Parameters.AddWithValue("@msubtotal", dbObj.msubtotal);
                cmd.Parameters.AddWithValue("@fsubtotal", dbObj.fsubtotal);
                cmd.Parameters.AddWithValue("@grandtotal", dbObj.grandtotal);
                cmd.Parameters.AddWithValue("@icd10code", dbObj.icd10code);
                cmd.Parameters.AddWithValue("@icd10category", dbObj.icd10category);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteNonQuery returns the number of rows changed: 1 for a matching row, and 0
                // when the Id does not exist or its stored HfHudCode is null.
                int result = cmd.ExecuteNonQuery();
                conn.Close();

                // The returned Id is the caller's own value, not a database result, so it comes
                // back the same whether one row was changed or none.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region "Quality Management"
        /// <summary>
        /// Loads every tbDohQualityManagement row with a non-null HfHudCode, across all reporting
        /// years, in whatever order the server returns them.
        /// </summary>
        public IEnumerable<QualityManagementDbModel> GetQualityManagementList()
        {
            try
            {
                // Stays null and is created only when the reader has rows, so an empty result
                // gives the caller null rather than an empty sequence. Callers must check for null
                // before enumerating.
                List<QualityManagementDbModel> arrObj = null;

                using SqlConnection conn = new SqlConnection(this._connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                sb.Append("WHERE HfHudCode IS NOT NULL");

                // There are no parameters, so the command text is the whole query.
                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        arrObj = new List<QualityManagementDbModel>();
                        while (reader.Read())
                        {
                            // PhilhealthAccreditation is filled from the column named
                            // PhilhealthAccreditationCode. Because the property and column names
                            // differ, renaming either side means changing this map as well as the
                            // insert and update parameters. ValidityFrom, ValidityTo and the other
                            // typed columns must not be NULL, or the getter throws.
                            arrObj.Add(new QualityManagementDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                IadDescription = reader["IadDescription"].ToString(),
                                QualityMgmtType = reader["QualityMgmtType"].ToString(),
                                CertifyingBody = reader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = reader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = reader.GetDateTime(reader.GetOrdinal("ValidityFrom")),
                                ValidityTo = reader.GetDateTime(reader.GetOrdinal("ValidityTo")),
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

                return arrObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Uses the same mapping as GetQualityManagementList, limited to one ReportingYear. A null
        /// year becomes an empty string so that the parameter always carries a value.
        /// </summary>
        public IEnumerable<QualityManagementDbModel> GetQualityManagementListByYear(string year)
        {
            try
            {
                // As in the unfiltered list, no matching rows yields null rather than an empty
                // list.
                List<QualityManagementDbModel> arrObj = null;

                using SqlConnection conn = new SqlConnection(this._connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        arrObj = new List<QualityManagementDbModel>();
                        while (reader.Read())
                        {
                            arrObj.Add(new QualityManagementDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                IadDescription = reader["IadDescription"].ToString(),
                                QualityMgmtType = reader["QualityMgmtType"].ToString(),
                                CertifyingBody = reader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = reader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = reader.GetDateTime(reader.GetOrdinal("ValidityFrom")),
                                ValidityTo = reader.GetDateTime(reader.GetOrdinal("ValidityTo")),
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

                return arrObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads the rows the other quality-management reads skip: those with a null HfHudCode for
        /// the given year. When _fetchDataSource equals "SP", it instead reads whatever
        /// REPORTS..sp_Doh_Chapter2 returns for that year.
        /// </summary>
        public IEnumerable<QualityManagementDbModel> GetEmrQualityManagementListByYear(string year)
        {
            try
            {
                List<QualityManagementDbModel> arrObj = null;

                using SqlConnection conn = new SqlConnection(this._connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                // The comparison is exact and case-sensitive, so only the string "SP" selects the
                // stored procedure. Any other value, including null, falls back to the table
                // query.
                if (_fetchDataSource == "SP") {
                    // The procedure receives @ReportingYear as its first positional argument. The
                    // single AddWithValue below feeds both branches.
                    sb.Append("EXEC REPORTS..sp_Doh_Chapter2 @ReportingYear");
                }
                else {
                    sb.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                    // HfHudCode IS NULL is the opposite of the filter in the other reads, so for a
                    // given year no table row appears both here and in
                    // GetQualityManagementListByYear.
                    sb.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // CommandTimeout is in seconds, so either branch may run for up to 600 seconds
                // before the client gives up. The other commands here keep the 30-second default.
                cmd.CommandTimeout = 600;
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        arrObj = new List<QualityManagementDbModel>();
                        while (reader.Read())
                        {
                            // Only seven fields are mapped, so Id, HfHudCode, ReportedDateTime,
                            // Draft, DraftDateTime, Version and InsertDateTime keep their
                            // defaults, and these objects carry no row identity. Whichever source
                            // runs must supply columns with exactly these names, and ValidityFrom
                            // and ValidityTo must not be NULL.
                            arrObj.Add(new QualityManagementDbModel()
                            {
                                IadDescription = reader["IadDescription"].ToString(),
                                QualityMgmtType = reader["QualityMgmtType"].ToString(),
                                CertifyingBody = reader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = reader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = reader.GetDateTime(reader.GetOrdinal("ValidityFrom")),
                                ValidityTo = reader.GetDateTime(reader.GetOrdinal("ValidityTo")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            });
                        }
                    }
                }

                conn.Close();
                sb = null;

                // Returns null when neither source produced rows.
                return arrObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Inserts one quality-management record and returns its new identity. It follows the same
        /// INSERT-then-SELECT SCOPE_IDENTITY() batch and text-to-int.Parse conversion as
        /// AddOperationsMortalityDeaths, so a missing identity throws a FormatException.
        /// </summary>
        public int AddQualityManagement(QualityManagementDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                sb.Append("INSERT INTO REPORTS..tbDohQualityManagement ");
                sb.Append("(HfHudCode, QualityMgmtType, IadDescription, CertifyingBody, PhilhealthAccreditationCode, ValidityFrom, ValidityTo, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @QualityMgmtType, @IadDescription, @CertifyingBody, @PhilhealthAccreditationCode, @ValidityFrom, @ValidityTo, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@QualityMgmtType", dbObj.QualityMgmtType);
                cmd.Parameters.AddWithValue("@IadDescription", dbObj.IadDescription);
                cmd.Parameters.AddWithValue("@CertifyingBody", dbObj.CertifyingBody);
                // The model's PhilhealthAccreditation property feeds the
                // PhilhealthAccreditationCode column, mirroring the read mapping. A null value
                // here leaves the parameter unsupplied and fails the insert.
                cmd.Parameters.AddWithValue("@PhilhealthAccreditationCode", dbObj.PhilhealthAccreditation);
                cmd.Parameters.AddWithValue("@ValidityFrom", dbObj.ValidityFrom);
                cmd.Parameters.AddWithValue("@ValidityTo", dbObj.ValidityTo);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                object result = cmd.ExecuteScalar();
                conn.Close();

                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Overwrites every column of the row with dbObj.Id, using the same HfHudCode IS NOT NULL
        /// guard as the other update. It returns the caller's Id no matter how many rows changed.
        /// </summary>
        public int UpdateQualityManagement(QualityManagementDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder sb = new StringBuilder();

                sb.Append("UPDATE REPORTS..tbDohQualityManagement ");
                sb.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(string.Format("QualityMgmtType = @QualityMgmtType,"));
                sb.Append(string.Format("IadDescription = @IadDescription,"));
                sb.Append(string.Format("CertifyingBody = @CertifyingBody,"));
                sb.Append(string.Format("PhilhealthAccreditationCode = @PhilhealthAccreditationCode,"));
                sb.Append(string.Format("ValidityFrom = @ValidityFrom,"));
                sb.Append(string.Format("ValidityTo = @ValidityTo,"));
                sb.Append(string.Format("ReportingYear = @ReportingYear,"));
                sb.Append(string.Format("ReportedDateTime = @ReportedDateTime,"));
                sb.Append(string.Format("Draft = @Draft,"));
                sb.Append(string.Format("DraftDateTime = @DraftDateTime,"));
                sb.Append(string.Format("Version = @Version,"));
                // The trailing space keeps WHERE apart from the final placeholder. Every earlier
                // fragment ends in a comma, which is all the SET list needs between assignments.
                sb.Append(string.Format("InsertDateTime = @InsertDateTime "));
                sb.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);

                cmd.Parameters.AddWithValue("@Id", dbObj.Id);
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@QualityMgmtType", dbObj.QualityMgmtType);
                cmd.Parameters.AddWithValue("@IadDescription", dbObj.IadDescription);
                cmd.Parameters.AddWithValue("@CertifyingBody", dbObj.CertifyingBody);
                cmd.Parameters.AddWithValue("@PhilhealthAccreditationCode", dbObj.PhilhealthAccreditation);
                cmd.Parameters.AddWithValue("@ValidityFrom", dbObj.ValidityFrom);
                cmd.Parameters.AddWithValue("@ValidityTo", dbObj.ValidityTo);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The count is 1 when a row with this Id and a non-null stored HfHudCode exists,
                // otherwise 0.
                int result = cmd.ExecuteNonQuery();
                conn.Close();

                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches one record by Id. It returns null when no row has that Id or when that row's
        /// HfHudCode is null, unlike GetOperationsMortalityDeathsByIcdCode, which returns an empty
        /// model.
        /// </summary>
        public QualityManagementDbModel GetQualityManagementById(int id) {
            try {
                QualityManagementDbModel data = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                // The id is an int, so the formatted text is just its decimal form, for example Id
                // = '42'. SQL Server converts the quoted literal to compare it with Id.
                sb.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is read, so at most one record is returned.
                        if (reader.Read())
                        {
                            data = new QualityManagementDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                IadDescription = reader["IadDescription"].ToString(),
                                QualityMgmtType = reader["QualityMgmtType"].ToString(),
                                CertifyingBody = reader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = reader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = reader.GetDateTime(reader.GetOrdinal("ValidityFrom")),
                                ValidityTo = reader.GetDateTime(reader.GetOrdinal("ValidityTo")),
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

                // Still null here when the query matched nothing.
                return data;
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        #endregion
    }

}
