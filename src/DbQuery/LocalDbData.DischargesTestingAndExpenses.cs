/*
 * Reads and writes rows of two tables in the REPORTS database, tbDohDischargesTesting and
 * tbDohExpenses, and maps each row into a DischargesTestingDbModel or an ExpensesDbModel. Each
 * method opens its own SqlConnection from the shared _connectionString, builds one SQL text, runs
 * it once and maps the result by column name, so no connection, command or reader outlives a call
 * and the methods need no calling order. Most queries keep to rows whose HfHudCode is not NULL.
 * The two Emr methods instead read the rows where HfHudCode is NULL, or, when the shared
 * _fetchDataSource field equals "SP", the result of a stored procedure. Only discharges testing
 * has insert and update methods, and both return a row Id.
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
        /// <summary>
        /// Returns every discharges-testing row that has an HfHudCode, with no filter on year. When
        /// the query matches nothing the method returns null, not an empty list, because the list
        /// is only created after the reader reports rows, so callers must test for null before they
        /// enumerate. No ORDER BY is given, so the order of the list is whatever order the server
        /// returns the rows in.
        /// </summary>
        public IEnumerable<DischargesTestingDbModel> GetDischargesTestingList()
        {
            try
            {
                List<DischargesTestingDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                // The using declaration above disposes conn when the method exits by either path,
                // including when ExecuteReader or a Get call throws, so the explicit Close further
                // down only runs when everything succeeds.
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // The trailing space ends the table name before the WHERE fragment is appended;
                // without it the two fragments would join into a single invalid token such as
                // tbDohDischargesTestingWHERE.
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL");

                // No CommandTimeout is set here, so the SqlCommand default of 30 seconds applies,
                // unlike the Emr queries, which raise it.
                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The list is only created inside this branch, so dbObj stays null when
                        // the query returns no rows, and that null is what the method returns.
                        dbObj = new List<DischargesTestingDbModel>();

                        while (reader.Read())
                        {

                            // Columns are found by name through GetOrdinal, so their order in the
                            // table does not matter, but a renamed or missing column throws
                            // IndexOutOfRangeException. HfHudCode and ReportingYear go through the
                            // indexer and ToString, which accepts any column type and turns a
                            // database NULL into an empty string. The GetString, GetDateTime,
                            // GetBoolean and GetInt32 calls instead throw when their column holds
                            // NULL or a value of another type.
                            dbObj.Add(new DischargesTestingDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the discharges-testing rows that have an HfHudCode and whose ReportingYear
        /// equals year exactly, mapped the same way as GetDischargesTestingList. It returns null
        /// rather than an empty list when nothing matches, for example when no row has the
        /// requested year.
        /// </summary>
        public IEnumerable<DischargesTestingDbModel> GetDischargesTestingListByYear(string year)
        {
            try
            {
                List<DischargesTestingDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                // A null year is sent as an empty string, so the parameter always has a value. The
                // filter then matches only rows whose ReportingYear is the empty string, which is
                // usually no row, and the method returns null. AddWithValue infers nvarchar from
                // the string, and the year is compared as text, for example "2021".
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                // The reader is disposed at the end of this block before the connection is closed,
                // which keeps the order SqlClient needs: a connection cannot be reused while a
                // reader is still open on it.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObj = new List<DischargesTestingDbModel>();

                        while (reader.Read())
                        {

                            dbObj.Add(new DischargesTestingDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns rows for one reporting year from one of two sources picked by _fetchDataSource,
        /// either the stored procedure sp_Doh_Chapter12 or the tbDohDischargesTesting rows whose
        /// HfHudCode is NULL, the opposite filter to the other discharges queries. Only
        /// TestingGroup, Testing, Number and ReportingYear are mapped, so Id, HfHudCode, Draft,
        /// Version and the date fields keep the model's defaults. The method returns null when the
        /// source yields no rows.
        /// </summary>
        public IEnumerable<DischargesTestingDbModel> GetEmrDischargesTestingListByYear(string year)
        {
            try
            {
                List<DischargesTestingDbModel> dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                // The test uses the string == operator, which is ordinal and case-sensitive, so
                // only the exact text "SP" picks the procedure; "sp", null or any other value
                // falls through to the table query.
                if (_fetchDataSource == "SP")
                {
                    // The procedure gets @ReportingYear as its first positional argument. Its
                    // first result set must have TestingGroup, Testing and Number as character
                    // columns and a ReportingYear column, or the mapping below throws.
                    sqlQuery.Append("EXEC REPORTS..sp_Doh_Chapter12 @ReportingYear");
                }
                else
                {
                    sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                    sqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                // Both branches use the same @ReportingYear parameter, so the parameter is added
                // once after the branch, whichever SQL text was chosen.
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Sets a timeout of 600 seconds, which is ten minutes instead of the default 30,
                // for both the procedure and the table query. A source that runs longer than this
                // makes ExecuteReader throw.
                command.CommandTimeout = 600;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObj = new List<DischargesTestingDbModel>();

                        while (reader.Read())
                        {

                            // Only four fields are filled, so a caller must not rely on Id or
                            // HfHudCode from these models. For example, an update built from one
                            // of them would send the model's default Id.
                            dbObj.Add(new DischargesTestingDbModel
                            {
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            });

                        }
                    }
                }


                conn.Close();
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the discharges-testing row with the given Id if that row has an HfHudCode, and
        /// null otherwise. A row whose HfHudCode is NULL is not found by this method even when its
        /// Id matches.
        /// </summary>
        public DischargesTestingDbModel GetDischargesTestingById(int id)
        {
            try
            {
                DischargesTestingDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                // The int is formatted into the SQL text inside quotes, so an id of 7 gives Id =
                // '7'. SQL Server converts the quoted literal to int for the comparison with the
                // int Id column. Because id is an int, the text can only hold digits and an
                // optional minus sign.
                sqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // This uses if and not while, so only the first row is mapped, and any
                        // further rows are dropped when the reader is disposed.
                        if (reader.Read())
                        {

                            dbObj = new DischargesTestingDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the first discharges-testing row with an HfHudCode for the given year. When no
        /// row matches, the method returns the model constructed at the start, with whatever values
        /// its parameterless constructor sets, and not null. Callers therefore cannot test for null
        /// to find out that the year has no data.
        /// </summary>
        public DischargesTestingDbModel GetDischargesTestingByYear(string year)
        {
            try
            {
                // Creating the model here is what gives the no-match case its non-null result,
                // because the assignment inside the reader block only runs when a row is read.
                DischargesTestingDbModel dbObj = new DischargesTestingDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                // Several rows can share a year, and there is no ORDER BY, so which of them is
                // returned as the first one is left to the server.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {

                            dbObj = new DischargesTestingDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Looks up the first discharges-testing row with an HfHudCode whose TestingGroup, Testing
        /// and ReportingYear all equal the arguments. Any null argument is sent as an empty string.
        /// As in GetDischargesTestingByYear, a default-constructed model is returned when nothing
        /// matches, and if several rows match, only the first one the server returns is mapped.
        /// </summary>
        public DischargesTestingDbModel GetDischargesTestingByTestGroup(string testGroup, string testCode, string year)
        {
            try
            {
                DischargesTestingDbModel dbObj = new DischargesTestingDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohDischargesTesting ");
                // The three conditions are joined with AND, so a row must match the group, the
                // test code and the year together. The parameter names here must equal the names
                // added below, because SqlClient binds parameters by name.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND TestingGroup = @TestingGroup AND Testing = @Testing AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                command.Parameters.AddWithValue("@TestingGroup", testGroup ?? string.Empty);
                command.Parameters.AddWithValue("@Testing", testCode ?? string.Empty);
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {

                            dbObj = new DischargesTestingDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TestingGroup = reader.GetString(reader.GetOrdinal("TestingGroup")),
                                Testing = reader.GetString(reader.GetOrdinal("Testing")),
                                Number = reader.GetString(reader.GetOrdinal("Number")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Inserts one discharges-testing row from dbObj and returns the identity value that the
        /// database gives it. dbObj.Id is not sent, since Id is left to the database, and dbObj
        /// itself is not updated with the new Id, so a caller that needs it must use the return
        /// value.
        /// </summary>
        public int AddDischargesTesting(DischargesTestingDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("INSERT INTO REPORTS..tbDohDischargesTesting ");
                sqlQuery.Append("(HfHudCode, TestingGroup, Testing, Number, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sqlQuery.Append("VALUES ");
                sqlQuery.Append("(@HfHudCode, @TestingGroup, @Testing, @Number, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // The INSERT and the SELECT run as one batch on one command. SCOPE_IDENTITY
                // therefore returns the identity created by this INSERT in this scope, not one
                // created by a trigger or by another session at the same time.
                sqlQuery.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);


                // AddWithValue infers each parameter's SQL type from the .NET type of the
                // property, for example nvarchar for a string, bit for a bool and datetime for a
                // DateTime. The values are stored exactly as dbObj holds them, with no checks.
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@TestingGroup", dbObj.TestingGroup);
                command.Parameters.AddWithValue("@Testing", dbObj.Testing);
                command.Parameters.AddWithValue("@Number", dbObj.Number);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT returns no result set, so ExecuteScalar returns the first column of
                // the first row of the SELECT. SCOPE_IDENTITY has a numeric type, so the value
                // arrives as a decimal.
                object result = command.ExecuteScalar();

                conn.Close();

                // The decimal is converted through its text. For example, decimal 42 gives "42"
                // and then 42. A value above int.MaxValue makes int.Parse throw OverflowException.
                return int.Parse(result.ToString());
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Overwrites all ten data columns of the row whose Id equals dbObj.Id with dbObj's values,
        /// including Version and InsertDateTime, so a caller must pass the values it wants to keep
        /// as well. The method returns dbObj.Id, whatever number of rows ExecuteNonQuery reports.
        /// </summary>
        public int UpdateDischargesTesting(DischargesTestingDbModel dbObj)
        {
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();


                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("UPDATE REPORTS..tbDohDischargesTesting ");
                // The fragments are joined with no separator, which gives "SET HfHudCode =
                // @HfHudCode,TestingGroup = @TestingGroup,..." with only commas between the
                // assignments, and this is valid SQL. string.Format with no arguments returns its
                // text unchanged.
                sqlQuery.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sqlQuery.Append(string.Format("TestingGroup = @TestingGroup,"));
                sqlQuery.Append(string.Format("Testing = @Testing,"));
                sqlQuery.Append(string.Format("Number = @Number,"));
                sqlQuery.Append(string.Format("ReportingYear = @ReportingYear,"));
                sqlQuery.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sqlQuery.Append(string.Format("Draft = @Draft, "));
                sqlQuery.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sqlQuery.Append(string.Format("Version = @Version, "));
                // The trailing space is what separates the last assignment from WHERE; without it
                // the text would read @InsertDateTimeWHERE, and the statement would fail to parse.
                sqlQuery.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // The HfHudCode test is made on the stored row before the change, so a row that
                // holds NULL there is left alone even when its Id matches, and the method still
                // returns the Id.
                sqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));


                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);

                // @Id is added first, but the parameters are bound by name, so the order in which
                // they are added has no effect on the statement.
                command.Parameters.AddWithValue("@Id", dbObj.Id); 
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@TestingGroup", dbObj.TestingGroup);
                command.Parameters.AddWithValue("@Testing", dbObj.Testing);
                command.Parameters.AddWithValue("@Number", dbObj.Number);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteNonQuery reports how many rows the UPDATE changed: zero when no row with
                // an HfHudCode has this Id.
                int result = command.ExecuteNonQuery();

                conn.Close();

                // The caller receives the Id that was passed in, not the count above, so this
                // return value does not show whether any row changed.
                return dbObj.Id;

            }
            catch (Exception e)
            {
                throw (e);
            }
        }


        /// <summary>
        /// Returns every expenses row that has an HfHudCode. Unlike GetDischargesTestingList, this
        /// list starts out empty, so the method returns an empty list and never null when the table
        /// has no such rows.
        /// </summary>
        public IEnumerable<ExpensesDbModel> GetExpensesList()
        {
            try
            {
                List<ExpensesDbModel> dbObj = new List<ExpensesDbModel>();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohExpenses ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // When rows exist, the list is replaced with another empty list before
                        // filling it, and the result is the same as appending to the first one.
                        dbObj = new List<ExpensesDbModel>();

                        while (reader.Read())
                        {

                            // Every amount column and ReportingYear are read with GetString, so
                            // each must be a character column with no NULLs, and a NULL in any of
                            // them throws while the row is mapped. HfHudCode is the only column
                            // read through ToString, so a NULL there gives an empty string.
                            dbObj.Add(new ExpensesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                SalariesWages = reader.GetString(reader.GetOrdinal("SalariesWages")),
                                EmployeeBenefits = reader.GetString(reader.GetOrdinal("EmployeeBenefits")),
                                Allowances = reader.GetString(reader.GetOrdinal("Allowances")),
                                TotalPs = reader.GetString(reader.GetOrdinal("TotalPs")),
                                TotalAmountMedicine = reader.GetString(reader.GetOrdinal("TotalAmountMedicine")),
                                TotalAmountMedicalSupplies = reader.GetString(reader.GetOrdinal("TotalAmountMedicalSupplies")),
                                TotalAmountUtilities = reader.GetString(reader.GetOrdinal("TotalAmountUtilities")),
                                TotalAmountNonMedicalservice = reader.GetString(reader.GetOrdinal("TotalAmountNonMedicalservice")),
                                TotalMooe = reader.GetString(reader.GetOrdinal("TotalMooe")),
                                AmountInfrastructure = reader.GetString(reader.GetOrdinal("AmountInfrastructure")),
                                AmountEquipment = reader.GetString(reader.GetOrdinal("AmountEquipment")),
                                TotalCo = reader.GetString(reader.GetOrdinal("TotalCo")),
                                GrandTotal = reader.GetString(reader.GetOrdinal("GrandTotal")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the expenses rows that have an HfHudCode for one reporting year, and an empty
        /// list when none match. A null year is sent as an empty string, which only matches rows
        /// whose ReportingYear is empty.
        /// </summary>
        public IEnumerable<ExpensesDbModel> GetExpensesListByYear(string year)
        {
            try
            {
                List<ExpensesDbModel> dbObj = new List<ExpensesDbModel>();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohExpenses ");
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObj = new List<ExpensesDbModel>();

                        while (reader.Read())
                        {

                            dbObj.Add(new ExpensesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                SalariesWages = reader.GetString(reader.GetOrdinal("SalariesWages")),
                                EmployeeBenefits = reader.GetString(reader.GetOrdinal("EmployeeBenefits")),
                                Allowances = reader.GetString(reader.GetOrdinal("Allowances")),
                                TotalPs = reader.GetString(reader.GetOrdinal("TotalPs")),
                                TotalAmountMedicine = reader.GetString(reader.GetOrdinal("TotalAmountMedicine")),
                                TotalAmountMedicalSupplies = reader.GetString(reader.GetOrdinal("TotalAmountMedicalSupplies")),
                                TotalAmountUtilities = reader.GetString(reader.GetOrdinal("TotalAmountUtilities")),
                                TotalAmountNonMedicalservice = reader.GetString(reader.GetOrdinal("TotalAmountNonMedicalservice")),
                                TotalMooe = reader.GetString(reader.GetOrdinal("TotalMooe")),
                                AmountInfrastructure = reader.GetString(reader.GetOrdinal("AmountInfrastructure")),
                                AmountEquipment = reader.GetString(reader.GetOrdinal("AmountEquipment")),
                                TotalCo = reader.GetString(reader.GetOrdinal("TotalCo")),
                                GrandTotal = reader.GetString(reader.GetOrdinal("GrandTotal")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the expenses row with the given Id if its HfHudCode is not NULL, and null
        /// otherwise, unlike GetExpensesByYear, which falls back to a default model.
        /// </summary>
        public ExpensesDbModel GetExpensesById(int id)
        {
            try
            {
                ExpensesDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohExpenses ");
                // As in GetDischargesTestingById, the int is placed in quotes in the SQL text, for
                // example Id = '12', and converted back to int by the server for the comparison.
                sqlQuery.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {

                            dbObj = new ExpensesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                SalariesWages = reader.GetString(reader.GetOrdinal("SalariesWages")),
                                EmployeeBenefits = reader.GetString(reader.GetOrdinal("EmployeeBenefits")),
                                Allowances = reader.GetString(reader.GetOrdinal("Allowances")),
                                TotalPs = reader.GetString(reader.GetOrdinal("TotalPs")),
                                TotalAmountMedicine = reader.GetString(reader.GetOrdinal("TotalAmountMedicine")),
                                TotalAmountMedicalSupplies = reader.GetString(reader.GetOrdinal("TotalAmountMedicalSupplies")),
                                TotalAmountUtilities = reader.GetString(reader.GetOrdinal("TotalAmountUtilities")),
                                TotalAmountNonMedicalservice = reader.GetString(reader.GetOrdinal("TotalAmountNonMedicalservice")),
                                TotalMooe = reader.GetString(reader.GetOrdinal("TotalMooe")),
                                AmountInfrastructure = reader.GetString(reader.GetOrdinal("AmountInfrastructure")),
                                AmountEquipment = reader.GetString(reader.GetOrdinal("AmountEquipment")),
                                TotalCo = reader.GetString(reader.GetOrdinal("TotalCo")),
                                GrandTotal = reader.GetString(reader.GetOrdinal("GrandTotal")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns the first expenses row that has an HfHudCode for the given year. When nothing
        /// matches, it returns the default-constructed model created below and not null.
        /// </summary>
        public ExpensesDbModel GetExpensesByYear(string year)
        {
            try
            {
                ExpensesDbModel dbObj = new ExpensesDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT * FROM REPORTS..tbDohExpenses ");
                // No ORDER BY is given, so when a year has several rows, the one mapped by the
                // single Read below is whichever the server sends first.
                sqlQuery.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {

                            dbObj = new ExpensesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                SalariesWages = reader.GetString(reader.GetOrdinal("SalariesWages")),
                                EmployeeBenefits = reader.GetString(reader.GetOrdinal("EmployeeBenefits")),
                                Allowances = reader.GetString(reader.GetOrdinal("Allowances")),
                                TotalPs = reader.GetString(reader.GetOrdinal("TotalPs")),
                                TotalAmountMedicine = reader.GetString(reader.GetOrdinal("TotalAmountMedicine")),
                                TotalAmountMedicalSupplies = reader.GetString(reader.GetOrdinal("TotalAmountMedicalSupplies")),
                                TotalAmountUtilities = reader.GetString(reader.GetOrdinal("TotalAmountUtilities")),
                                TotalAmountNonMedicalservice = reader.GetString(reader.GetOrdinal("TotalAmountNonMedicalservice")),
                                TotalMooe = reader.GetString(reader.GetOrdinal("TotalMooe")),
                                AmountInfrastructure = reader.GetString(reader.GetOrdinal("AmountInfrastructure")),
                                AmountEquipment = reader.GetString(reader.GetOrdinal("AmountEquipment")),
                                TotalCo = reader.GetString(reader.GetOrdinal("TotalCo")),
                                GrandTotal = reader.GetString(reader.GetOrdinal("GrandTotal")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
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
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Returns one expenses record for a reporting year, taken from sp_Doh_Chapter21 when
        /// _fetchDataSource is exactly "SP", and otherwise from the tbDohExpenses rows whose
        /// HfHudCode is NULL. The method returns null when the source yields no row. Only the
        /// amount columns and ReportingYear are mapped, so Id, HfHudCode, Draft, Version and the
        /// date fields keep the model's defaults.
        /// </summary>
        public ExpensesDbModel GetEmrExpensesByYear(string year)
        {
            try
            {
                ExpensesDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);
                conn.Open();

                StringBuilder sqlQuery = new StringBuilder();
                if(_fetchDataSource == "SP"){
                    // The procedure's first result set must have all thirteen amount columns and
                    // ReportingYear as non-NULL character columns, because each of them is read
                    // with GetString below.
                    sqlQuery.Append("EXEC REPORTS..sp_Doh_Chapter21 @ReportingYear");
                }
                else{
                    sqlQuery.Append("SELECT * FROM REPORTS..tbDohExpenses ");
                    sqlQuery.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand command = new SqlCommand(sqlQuery.ToString(), conn);
                command.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // The same ten-minute limit as the Emr discharges query applies to both branches,
                // in place of the 30-second default.
                command.CommandTimeout = 600;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is mapped. Any further rows from the procedure or the
                        // table are discarded when the reader is disposed, so a source that
                        // returns several rows for one year yields just one of them.
                        if (reader.Read())
                        {

                            dbObj = new ExpensesDbModel
                            {
                                SalariesWages = reader.GetString(reader.GetOrdinal("SalariesWages")),
                                EmployeeBenefits = reader.GetString(reader.GetOrdinal("EmployeeBenefits")),
                                Allowances = reader.GetString(reader.GetOrdinal("Allowances")),
                                TotalPs = reader.GetString(reader.GetOrdinal("TotalPs")),
                                TotalAmountMedicine = reader.GetString(reader.GetOrdinal("TotalAmountMedicine")),
                                TotalAmountMedicalSupplies = reader.GetString(reader.GetOrdinal("TotalAmountMedicalSupplies")),
                                TotalAmountUtilities = reader.GetString(reader.GetOrdinal("TotalAmountUtilities")),
                                TotalAmountNonMedicalservice = reader.GetString(reader.GetOrdinal("TotalAmountNonMedicalservice")),
                                TotalMooe = reader.GetString(reader.GetOrdinal("TotalMooe")),
                                AmountInfrastructure = reader.GetString(reader.GetOrdinal("AmountInfrastructure")),
                                AmountEquipment = reader.GetString(reader.GetOrdinal("AmountEquipment")),
                                TotalCo = reader.GetString(reader.GetOrdinal("TotalCo")),
                                GrandTotal = reader.GetString(reader.GetOrdinal("GrandTotal")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear"))
                            };

                        }
                    }
                }


                conn.Close();
                sqlQuery = null;

                return dbObj;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
    }
}
