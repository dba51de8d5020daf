/*
 * Reads and writes SQL Server rows for quality-management records, remembered logins, user
 * accounts and revenues through ADO.NET, as one part of the LocalDbData class. Each method opens
 * its own connection from _connectionString, builds the SQL text in a StringBuilder, binds its
 * inputs (one lookup formats its id into the text instead), runs the command and maps reader
 * columns by name into a model. Single-row lookups read only the first row, while list lookups
 * collect every row. Writes return the new identity, the caller's Id or the affected-row count,
 * and every exception is rethrown to the caller. GetEmrRevenuesByYear also reads _fetchDataSource
 * to choose between a stored procedure and a table query.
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
        #region << QUALITY MANAGEMENT >>

        // get by year 
        public QualityManagementDbModel GetQualityManagementByYear(string year)
        {
            try
            {
                // Starts as an empty model, so when no row matches, the caller gets an object with
                // default values rather than null; GetRememberUserByEmpCode, GetUserAccountInfo
                // and GetRevenuesById return null in the same case.
                QualityManagementDbModel toReturn = new QualityManagementDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);

                // The connection is opened before the command runs, and the using declaration
                // disposes it when the method leaves, whether it returns or throws.
                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                // Only rows with a HfHudCode are considered, and the year goes in as a parameter.
                // No ORDER BY is given, so if several rows share the year, the server decides
                // which one comes first.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // A null year is sent as an empty string, because AddWithValue with null leaves
                // the parameter without a value and the command fails. An empty year normally
                // matches no row and yields the default model.
                commSql.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // Only the first row is read. When HasRows is false, toReturn keeps its
                        // empty default.
                        if (sqlReader.Read())
                        {
                            // Columns are mapped by name. Text columns go through ToString, so a
                            // NULL there becomes an empty string. The typed getters for Id, the
                            // dates, Draft and Version throw on NULL: a row with no DraftDateTime
                            // makes this read fail, and the exception is rethrown. The
                            // PhilhealthAccreditationCode column is stored in the
                            // PhilhealthAccreditation property.
                            toReturn = new QualityManagementDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                IadDescription = sqlReader["IadDescription"].ToString(),
                                QualityMgmtType = sqlReader["QualityMgmtType"].ToString(),
                                CertifyingBody = sqlReader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = sqlReader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = sqlReader.GetDateTime(sqlReader.GetOrdinal("ValidityFrom")),
                                ValidityTo = sqlReader.GetDateTime(sqlReader.GetOrdinal("ValidityTo")),
                                ReportingYear = sqlReader["ReportingYear"].ToString(),
                                ReportedDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("ReportedDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                // Closes the connection on the success path before returning; the using
                // declaration still disposes it at the end of the method.
                conn.Close();

                return toReturn;
            }
            catch (Exception ex)
            {
                // Rethrows whatever the try block raised, so no partly filled result ever reaches
                // the caller.
                throw ex;
            }
        }

        // get by qmgmt type
        public QualityManagementDbModel GetQualityManagementByQMgmtType(string type, string year)
        {
            try
            {
                // Same default as GetQualityManagementByYear: no match returns an object with
                // default values, not null.
                QualityManagementDbModel toReturn = new QualityManagementDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohQualityManagement ");
                // Both the type and the year must match, and both go in as parameters. As with the
                // year lookup, several matching rows leave the choice of the first one to the
                // server.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND QualityMgmtType = @QualityMgmtType AND ReportingYear = @ReportingYear");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // Null inputs become empty strings so both parameters always carry a value.
                commSql.Parameters.AddWithValue("@QualityMgmtType", type ?? string.Empty);
                commSql.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        if (sqlReader.Read())
                        {
                            // This column-to-property map repeats the one in
                            // GetQualityManagementByYear, so a change to the table's columns must
                            // be made in both places.
                            toReturn = new QualityManagementDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                IadDescription = sqlReader["IadDescription"].ToString(),
                                QualityMgmtType = sqlReader["QualityMgmtType"].ToString(),
                                CertifyingBody = sqlReader["CertifyingBody"].ToString(),
                                PhilhealthAccreditation = sqlReader["PhilhealthAccreditationCode"].ToString(),
                                ValidityFrom = sqlReader.GetDateTime(sqlReader.GetOrdinal("ValidityFrom")),
                                ValidityTo = sqlReader.GetDateTime(sqlReader.GetOrdinal("ValidityTo")),
                                ReportingYear = sqlReader["ReportingYear"].ToString(),
                                ReportedDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("ReportedDateTime")),
                                Draft = sqlReader.GetBoolean(sqlReader.GetOrdinal("Draft")),
                                DraftDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("DraftDateTime")),
                                Version = sqlReader.GetInt32(sqlReader.GetOrdinal("Version")),
                                InsertDateTime = sqlReader.GetDateTime(sqlReader.GetOrdinal("InsertDateTime"))
                            };
                        }
                    }
                }

                conn.Close();

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region << Remember User >>

        // add
        public int AddRememberUser(RememberUserDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder sbQuery = new StringBuilder();

                // The INSERT and the SELECT SCOPE_IDENTITY() run as one batch on one command, so
                // the value returned is the identity generated by this insert in this scope.
                sbQuery.Append("INSERT INTO REPORTS..tbDohRememberUser ");
                sbQuery.Append("(EmployeeCode, Username, Password) ");
                sbQuery.Append("VALUES ");
                sbQuery.Append("(@EmployeeCode, @Username, @Password) ");
                sbQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // Values are bound as given, with no null fallback; a null property leaves its
                // parameter without a value and the insert fails.
                commSql.Parameters.AddWithValue("@EmployeeCode", dbObj.EmployeeCode);
                commSql.Parameters.AddWithValue("@Username", dbObj.Username);
                commSql.Parameters.AddWithValue("@Password", dbObj.Password);

                // ExecuteScalar returns the first column of the first result set, which here is
                // the SCOPE_IDENTITY value, since the INSERT itself returns no rows.
                object objResult = commSql.ExecuteScalar();

                conn.Close();

                // SCOPE_IDENTITY() comes back as a numeric value, so it is turned into text and
                // parsed: an identity of 42 comes back as the int 42.
                return int.Parse(objResult.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // update
        public int UpdateRememberUser(RememberUserDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("UPDATE REPORTS..tbDohRememberUser ");
                sbQuery.Append("SET EmployeeCode = @EmployeeCode,");
                sbQuery.Append("Username = @Username,");
                sbQuery.Append("Password = @Password ");
                // The row is found by EmployeeCode, and the same parameter also sets EmployeeCode,
                // so the code itself never changes here. Only Username and Password are rewritten,
                // for every row with that code.
                sbQuery.Append("WHERE EmployeeCode = @EmployeeCode");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                commSql.Parameters.AddWithValue("@EmployeeCode", dbObj.EmployeeCode);
                commSql.Parameters.AddWithValue("@Username", dbObj.Username);
                commSql.Parameters.AddWithValue("@Password", dbObj.Password);

                // ExecuteNonQuery gives the number of rows changed.
                int iAffected = commSql.ExecuteNonQuery();

                conn.Close();

                // Returns the Id from the passed model, not the row count, so a call that matched
                // no row still returns that Id, and a model whose Id was never set returns 0.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // delete
        public int DeleteRememberUser(string employeeId)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();
                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("DELETE FROM REPORTS..tbDohRememberUser ");
                // Removes every row with the given code, not just one.
                sbQuery.Append("WHERE EmployeeCode = @EmployeeCode");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // employeeId is bound as given, without the null-to-empty fallback the lookups
                // use; a null leaves the parameter without a value and the command fails.
                commSql.Parameters.AddWithValue("@EmployeeCode", employeeId);

                int iAffected = commSql.ExecuteNonQuery();

                conn.Close();

                // Returns the number of rows removed: 0 when no row had that code, more than 1 if
                // several did.
                return iAffected;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get by emp code
        public RememberUserDbModel GetRememberUserByEmpCode(string employeeCode)
        {
            try
            {
                // Starts as null, so an unknown employee code yields null rather than an empty
                // model, and callers must check for it.
                RememberUserDbModel toReturn = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohRememberUser ");
                sbQuery.Append("WHERE EmployeeCode = @EmployeeCode");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // A null code is sent as an empty string and normally finds no row, so the method
                // returns null.
                commSql.Parameters.AddWithValue("@EmployeeCode", employeeCode ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        if (sqlReader.Read())
                        {
                            // Username and Password use GetString, which throws on NULL;
                            // EmployeeCode goes through ToString and becomes an empty string on
                            // NULL.
                            toReturn = new RememberUserDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                EmployeeCode = sqlReader["EmployeeCode"].ToString(),
                                Username = sqlReader.GetString(sqlReader.GetOrdinal("Username")),
                                Password = sqlReader.GetString(sqlReader.GetOrdinal("Password"))
                            };
                        }
                    }
                }

                conn.Close();

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region << User Account >>

        // get
        public UserAccountDbModel GetUserAccountInfo(string employeeCode, string departmentCode)
        {
            try
            {
                // Starts as null, so an employee with no matching row returns null.
                UserAccountDbModel toReturn = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                // EmployeeName is built in SQL as "Last, First Middle". With SQL Server's default
                // null handling, a NULL in any part makes the whole name NULL, which ToString
                // below turns into an empty string.
                sbQuery.Append("SELECT EmployeeId, LastName + ', ' + FirstName + ' ' + MiddleName [EmployeeName], Position, ISNULL(Dept.Department,'') [Department], ISNULL(Section.Department,'') [Section] ");
                sbQuery.Append("FROM PASSWORD..tbPasswordMain A ");
                // The department table is joined twice under two aliases: Dept by the current
                // DepartmentID and Section by OriginalDepartment. Both are LEFT JOINs, so an
                // employee without a matching department still comes back, and ISNULL turns the
                // missing names into empty strings.
                sbQuery.Append("LEFT JOIN PASSWORD..tbPasswordDepartment Dept\t\tON A.DepartmentID = Dept.DepartmentId ");
                sbQuery.Append("LEFT JOIN PASSWORD..tbPasswordDepartment Section ON A.OriginalDepartment = Section.DepartmentId ");
                // The employee id and the department id must both match the main row, so a correct
                // employee id paired with another department returns null.
                sbQuery.Append("WHERE EmployeeId = @EmployeeId AND A.DepartmentID = @DepartmentId");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                commSql.Parameters.AddWithValue("@EmployeeId", employeeCode ?? string.Empty);
                commSql.Parameters.AddWithValue("@DepartmentId", departmentCode ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        if (sqlReader.Read())
                        {
                            // Only the five selected columns are mapped; the model's other members
                            // keep their defaults.
                            toReturn = new UserAccountDbModel
                            {
                                EmployeeCode = sqlReader["EmployeeId"].ToString(),
                                EmployeeName = sqlReader["EmployeeName"].ToString(),
                                Position = sqlReader["Position"].ToString(),
                                Department = sqlReader["Department"].ToString(),
                                Section = sqlReader["Section"].ToString()
                            };
                        }
                    }
                }

                conn.Close();

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region <<< REVENUES >>>

        // get list
        public IEnumerable<RevenuesDbModel> GetRevenuesList()
        {
            try
            {
                // Starts as an empty list and is never null: when the query returns no rows, the
                // empty list comes back.
                List<RevenuesDbModel> toReturn = new List<RevenuesDbModel>();

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohRevenues ");
                // No year filter is applied, so every revenue row with a HfHudCode is returned.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        toReturn = new List<RevenuesDbModel>();
                        // Every row is mapped and added in the order the server returns them.
                        while (sqlReader.Read())
                        {
                            // The amounts, GrandTotal and ReportingYear are read with GetString,
                            // so these columns hold text, not numbers. GetString throws if a value
                            // is NULL or of another type, and the exception is rethrown.
                            // GrandTotal is taken as stored, not summed here.
                            toReturn.Add(new RevenuesDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                AmountFromDoh = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDoh")),
                                AmountFromLgu = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromLgu")),
                                AmountFromDonor = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDonor")),
                                AmountFromPrivateOrg = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPrivateOrg")),
                                AmountFromPhilhealth = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPhilhealth")),
                                AmountFromPatient = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPatient")),
                                AmountFromReimbursement = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromReimbursement")),
                                AmountFromOtherSources = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromOtherSources")),
                                GrandTotal = sqlReader.GetString(sqlReader.GetOrdinal("GrandTotal")),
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

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get list by year
        public IEnumerable<RevenuesDbModel> GetRevenuesListByYear(string year)
        {
            try
            {
                List<RevenuesDbModel> toReturn = new List<RevenuesDbModel>();

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohRevenues ");
                // Same as GetRevenuesList but limited to one ReportingYear.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // A null year is sent as an empty string and usually gives an empty list.
                commSql.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        toReturn = new List<RevenuesDbModel>();
                        while (sqlReader.Read())
                        {
                            // This row map is repeated in GetRevenuesList, GetRevenuesById and
                            // GetRevenuesByYear, so a column added to the table must be added in
                            // each.
                            toReturn.Add(new RevenuesDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                AmountFromDoh = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDoh")),
                                AmountFromLgu = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromLgu")),
                                AmountFromDonor = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDonor")),
                                AmountFromPrivateOrg = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPrivateOrg")),
                                AmountFromPhilhealth = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPhilhealth")),
                                AmountFromPatient = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPatient")),
                                AmountFromReimbursement = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromReimbursement")),
                                AmountFromOtherSources = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromOtherSources")),
                                GrandTotal = sqlReader.GetString(sqlReader.GetOrdinal("GrandTotal")),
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

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get by id
        public RevenuesDbModel GetRevenuesById(int id)
        {
            try
            {
                // Starts as null, so an unknown id returns null, unlike GetRevenuesByYear, which
                // returns an empty model.
                RevenuesDbModel toReturn = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohRevenues ");
                // The integer id is formatted straight into the SQL text as a quoted literal, so
                // id 7 gives Id = '7'. SQL Server converts it to compare with the int Id column,
                // and no parameter is bound for this query.
                sbQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // The HfHudCode filter means that an id whose row has a NULL code also
                        // returns null.
                        if (sqlReader.Read())
                        {
                            toReturn = new RevenuesDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                AmountFromDoh = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDoh")),
                                AmountFromLgu = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromLgu")),
                                AmountFromDonor = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDonor")),
                                AmountFromPrivateOrg = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPrivateOrg")),
                                AmountFromPhilhealth = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPhilhealth")),
                                AmountFromPatient = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPatient")),
                                AmountFromReimbursement = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromReimbursement")),
                                AmountFromOtherSources = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromOtherSources")),
                                GrandTotal = sqlReader.GetString(sqlReader.GetOrdinal("GrandTotal")),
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

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get by year
        public RevenuesDbModel GetRevenuesByYear(string year)
        {
            try
            {
                // Starts as an empty model: a year with no row returns an object with default
                // values, not null.
                RevenuesDbModel toReturn = new RevenuesDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("SELECT * FROM REPORTS..tbDohRevenues ");
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // A null year becomes an empty string, which normally matches nothing and leaves
                // the default model.
                commSql.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        // Only the first matching row is mapped. With no ORDER BY, the server
                        // decides which row that is for a year with several entries.
                        if (sqlReader.Read())
                        {
                            toReturn = new RevenuesDbModel
                            {
                                Id = sqlReader.GetInt32(sqlReader.GetOrdinal("Id")),
                                HfHudCode = sqlReader["HfHudCode"].ToString(),
                                AmountFromDoh = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDoh")),
                                AmountFromLgu = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromLgu")),
                                AmountFromDonor = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDonor")),
                                AmountFromPrivateOrg = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPrivateOrg")),
                                AmountFromPhilhealth = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPhilhealth")),
                                AmountFromPatient = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPatient")),
                                AmountFromReimbursement = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromReimbursement")),
                                AmountFromOtherSources = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromOtherSources")),
                                GrandTotal = sqlReader.GetString(sqlReader.GetOrdinal("GrandTotal")),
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

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // get from btr/emr by year without hfhdcode + no set (*)
        public RevenuesDbModel GetEmrRevenuesByYear(string year)
        {
            try
            {
                // Starts as null, so an empty result yields null.
                RevenuesDbModel toReturn = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                // _fetchDataSource chooses the source. Only the exact text "SP" runs the stored
                // procedure; any other value, null included, reads the table.
                if (_fetchDataSource == "SP")
                {
                    // With the command's default text type, this runs the procedure and passes
                    // @ReportingYear as its first positional argument. The procedure's first
                    // result row must carry the column names mapped below.
                    sbQuery.Append("REPORTS..sp_Doh_Chapter22 @ReportingYear");
                }
                else
                {
                    sbQuery.Append("SELECT * FROM REPORTS..tbDohRevenues ");
                    // Table mode reads the rows with a NULL HfHudCode, the opposite of every other
                    // revenue query here. These rows therefore never appear in the lookups above
                    // and are never changed by UpdateRevenues.
                    sbQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);
                // Raises the timeout from the 30-second default to 600 seconds, giving the
                // procedure or query up to ten minutes before the command fails.
                commSql.CommandTimeout = 600;

                // The parameter is added after the branch so both query forms receive the same
                // @ReportingYear value.
                commSql.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader sqlReader = commSql.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        if (sqlReader.Read())
                        {
                            // Only the amounts, GrandTotal and ReportingYear are mapped. Id,
                            // HfHudCode, the dates, Draft and Version keep their defaults, so
                            // passing this result to UpdateRevenues would target Id 0.
                            toReturn = new RevenuesDbModel
                            {
                                AmountFromDoh = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDoh")),
                                AmountFromLgu = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromLgu")),
                                AmountFromDonor = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromDonor")),
                                AmountFromPrivateOrg = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPrivateOrg")),
                                AmountFromPhilhealth = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPhilhealth")),
                                AmountFromPatient = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromPatient")),
                                AmountFromReimbursement = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromReimbursement")),
                                AmountFromOtherSources = sqlReader.GetString(sqlReader.GetOrdinal("AmountFromOtherSources")),
                                GrandTotal = sqlReader.GetString(sqlReader.GetOrdinal("GrandTotal")),
                                ReportingYear = sqlReader.GetString(sqlReader.GetOrdinal("ReportingYear"))
                            };
                        }
                    }
                }

                conn.Close();

                return toReturn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // add
        public int AddRevenues(RevenuesDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append("INSERT INTO REPORTS..tbDohRevenues ");
                // The column list here and the VALUES list below are in the same order and split
                // the same way across two appends each, so a column added to one must go at the
                // same place in the other.
                sbQuery.Append("(HfHudCode, AmountFromDoh, AmountFromLgu, AmountFromDonor, AmountFromPrivateOrg, AmountFromPhilhealth, AmountFromPatient, AmountFromReimbursement, AmountFromOtherSources, GrandTotal, ReportingYear,  ");
                sbQuery.Append("TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sbQuery.Append("VALUES ");
                sbQuery.Append("(@HfHudCode, @AmountFromDoh, @AmountFromLgu, @AmountFromDonor, @AmountFromPrivateOrg, @AmountFromPhilhealth, @AmountFromPatient, @AmountFromReimbursement, @AmountFromOtherSources, @GrandTotal, @ReportingYear, ");
                sbQuery.Append("@TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SELECT SCOPE_IDENTITY() runs in the same batch and returns the Id this insert
                // generated.
                sbQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                // Every property is bound as given, with no null fallback. A null, such as a
                // missing HfHudCode, leaves the parameter without a value and the insert fails, so
                // rows with a NULL code cannot be added through this method.
                commSql.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                commSql.Parameters.AddWithValue("@AmountFromDoh", dbObj.AmountFromDoh);
                commSql.Parameters.AddWithValue("@AmountFromLgu", dbObj.AmountFromLgu);
                commSql.Parameters.AddWithValue("@AmountFromDonor", dbObj.AmountFromDonor);
                commSql.Parameters.AddWithValue("@AmountFromPrivateOrg", dbObj.AmountFromPrivateOrg);
                commSql.Parameters.AddWithValue("@AmountFromPhilhealth", dbObj.AmountFromPhilhealth);
                commSql.Parameters.AddWithValue("@AmountFromPatient", dbObj.AmountFromPatient);
                commSql.Parameters.AddWithValue("@AmountFromReimbursement", dbObj.AmountFromReimbursement);
                commSql.Parameters.AddWithValue("@AmountFromOtherSources", dbObj.AmountFromOtherSources);
                commSql.Parameters.AddWithValue("@GrandTotal", dbObj.GrandTotal);
                commSql.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                commSql.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                commSql.Parameters.AddWithValue("@Draft", dbObj.Draft);
                commSql.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                commSql.Parameters.AddWithValue("@Version", dbObj.Version);
                commSql.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar returns the first column of the SELECT's single row, the new
                // identity.
                object objResult = commSql.ExecuteScalar();

                conn.Close();

                // The identity arrives as a numeric value and is parsed through its text, so 1234
                // becomes the int 1234. This is the Id that GetRevenuesById and UpdateRevenues
                // later use.
                return int.Parse(objResult.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // update
        public int UpdateRevenues(RevenuesDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sbQuery = new StringBuilder();

                // Every column is rewritten from the model, including Version and InsertDateTime.
                // The caller must pass the full current record with its changes; any field left at
                // its default is written as that default.
                sbQuery.Append("UPDATE REPORTS..tbDohRevenues ");
                sbQuery.Append("SET HfHudCode = @HfHudCode,");
                sbQuery.Append("AmountFromDoh = @AmountFromDoh,");
                sbQuery.Append("AmountFromLgu = @AmountFromLgu,");
                sbQuery.Append("AmountFromDonor = @AmountFromDonor,");
                sbQuery.Append("AmountFromPrivateOrg = @AmountFromPrivateOrg,");
                sbQuery.Append("AmountFromPhilhealth = @AmountFromPhilhealth,");
                sbQuery.Append("AmountFromPatient = @AmountFromPatient,");
                sbQuery.Append("AmountFromReimbursement = @AmountFromReimbursement,");
                sbQuery.Append("AmountFromOtherSources = @AmountFromOtherSources,");
                sbQuery.Append("GrandTotal = @GrandTotal,");
                sbQuery.Append("ReportingYear = @ReportingYear,");
                sbQuery.Append("TransactionDateTime = @TransactionDateTime,");
                sbQuery.Append("Draft = @Draft, ");
                sbQuery.Append("DraftDateTime = @DraftDateTime, ");
                sbQuery.Append("Version = @Version, ");
                sbQuery.Append("InsertDateTime = @InsertDateTime ");
                // Only rows with a HfHudCode are updated, so a NULL-code row, like those the table
                // path of GetEmrRevenuesByYear reads, stays unchanged even when its Id is passed.
                sbQuery.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand commSql = new SqlCommand(sbQuery.ToString(), conn);

                commSql.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                commSql.Parameters.AddWithValue("@AmountFromDoh", dbObj.AmountFromDoh);
                commSql.Parameters.AddWithValue("@AmountFromLgu", dbObj.AmountFromLgu);
                commSql.Parameters.AddWithValue("@AmountFromDonor", dbObj.AmountFromDonor);
                commSql.Parameters.AddWithValue("@AmountFromPrivateOrg", dbObj.AmountFromPrivateOrg);
                commSql.Parameters.AddWithValue("@AmountFromPhilhealth", dbObj.AmountFromPhilhealth);
                commSql.Parameters.AddWithValue("@AmountFromPatient", dbObj.AmountFromPatient);
                commSql.Parameters.AddWithValue("@AmountFromReimbursement", dbObj.AmountFromReimbursement);
                commSql.Parameters.AddWithValue("@AmountFromOtherSources", dbObj.AmountFromOtherSources);
                commSql.Parameters.AddWithValue("@GrandTotal", dbObj.GrandTotal);
                commSql.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                commSql.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                commSql.Parameters.AddWithValue("@Draft", dbObj.Draft);
                commSql.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                commSql.Parameters.AddWithValue("@Version", dbObj.Version);
                commSql.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @Id is bound last; the order of AddWithValue calls does not matter here because
                // SqlClient matches these parameters by name.
                commSql.Parameters.AddWithValue("@Id", dbObj.Id);

                // ExecuteNonQuery gives the number of rows changed, 0 when the Id or the HfHudCode
                // filter matched nothing.
                int iAffected = commSql.ExecuteNonQuery();

                conn.Close();

                // Returns the Id from the model, not the row count, so an Id that matched no row
                // still comes back unchanged.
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
