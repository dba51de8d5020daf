/*
 * Reads and writes yearly report rows in the REPORTS tables tbDohOperationsHAI,
 * tbDohOperationsMajorOpt and tbDohOperationsMinorOpt on SQL Server through ADO.NET. Every method
 * opens its own SqlConnection from _connectionString, builds its command text in a StringBuilder,
 * binds parameters, runs the command and closes the connection, so no connection, command or
 * reader is shared between calls. Rows whose HfHudCode is NULL are read only by the two Emr
 * methods, which call a stored procedure instead when _fetchDataSource is "SP"; every other read,
 * and both updates, are limited to rows where HfHudCode IS NOT NULL. Inserts return the new
 * identity value, updates return the caller's own Id, and each caught exception is rethrown to the
 * caller.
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
        /// <summary>
        /// Returns the first HAI row for the given year, or null when the query yields no rows;
        /// callers must handle the null.
        /// </summary>
        public OperationsHAIDbModel GetEmrOperationsHAIByYear(string year)
        {
            try
            {
                // Stays null unless a row is read, which is how the caller learns that nothing
                // exists for the year.
                OperationsHAIDbModel model = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                // The connection is opened before the command is built; the using declaration
                // disposes it when the method exits, including when an exception is rethrown.
                connection.Open();

                //SQL commands

                StringBuilder query = new StringBuilder();
                // The source is chosen by comparing _fetchDataSource exactly to "SP"; any other
                // value, including null or "sp", takes the direct table query.
                if (_fetchDataSource == "SP")
                {
                    // A procedure name at the start of a batch runs without EXEC, and @Year is
                    // passed to it positionally, so the procedure must accept the year as its
                    // first parameter and return columns named like those mapped below.
                    query.Append("REPORTS..sp_Doh_Chapter16 @Year");
                }
                else
                {
                    // With the table path only rows whose HfHudCode is NULL are read, which keeps
                    // these rows apart from the non-null rows that the update and the other
                    // readers work on.
                    query.Append("SELECT * FROM REPORTS..tbDohOperationsHAI ");
                    query.Append("WHERE HfHudCode IS NULL AND ReportingYear = @Year");
                }
                SqlCommand command = new SqlCommand(query.ToString(), connection);
                // A parameter whose value is null is not sent to the server and the statement
                // fails, so a null year is replaced by an empty string, which simply matches no
                // normal year value.
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);
                // The timeout is in seconds: 600 allows ten minutes, against the ADO.NET default
                // of 30 seconds, for the procedure or table scan to finish.
                command.CommandTimeout = 600;

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Checking HasRows first avoids building a model when the result is empty, so
                    // an empty result leaves model null.
                    if (reader.HasRows)
                    {
                        // Only the first row is taken; any further rows are ignored, and without
                        // an ORDER BY which row comes first is up to the server.
                        if (reader.Read())
                        {
                            // Each HAI value is read with GetString, so the columns must be
                            // character types and must not be NULL, or GetString throws.
                            // ReportingYear uses the indexer and ToString, which turns a DBNull
                            // into an empty string instead of throwing.
                            model = new OperationsHAIDbModel
                            {
                                NumHai = reader.GetString(reader.GetOrdinal("NumHai")),
                                NumDischarges = reader.GetString(reader.GetOrdinal("NumDischarges")),
                                InfectionRate = reader.GetString(reader.GetOrdinal("InfectionRate")),
                                PatientNumVap = reader.GetString(reader.GetOrdinal("PatientNumVap")),
                                TotalVentilatorDays = reader.GetString(reader.GetOrdinal("TotalVentilatorDays")),
                                ResultVap = reader.GetString(reader.GetOrdinal("ResultVap")),
                                PatientNumBsi = reader.GetString(reader.GetOrdinal("PatientNumBsi")),
                                TotalNumCentralline = reader.GetString(reader.GetOrdinal("TotalNumCentralline")),
                                ResultBsi = reader.GetString(reader.GetOrdinal("ResultBsi")),
                                PatientNumUti = reader.GetString(reader.GetOrdinal("PatientNumUti")),
                                TotalCatheterDays = reader.GetString(reader.GetOrdinal("TotalCatheterDays")),
                                ResultUti = reader.GetString(reader.GetOrdinal("ResultUti")),
                                NumSsi = reader.GetString(reader.GetOrdinal("NumSsi")),
                                TotalProceduresDone = reader.GetString(reader.GetOrdinal("TotalProceduresDone")),
                                ResultSsi = reader.GetString(reader.GetOrdinal("ResultSsi")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            };
                        }
                    }
                }

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return model
                return model;
            }
            catch (Exception ex)
            {
                // Every method ends with the same catch, which adds nothing: the exception is
                // passed back to the caller without logging or wrapping.
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one HAI row from dbObj and returns the identity value the database assigned to
        /// it.
        /// </summary>
        public int AddOperationsHAI(OperationsHAIDbModel dbObj)
        {
            try
            {
                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                // The insert and the SELECT SCOPE_IDENTITY() below are sent as one batch, so the
                // identity returned belongs to this insert in this scope and not to rows inserted
                // by triggers or by other sessions.
                query.Append("INSERT INTO REPORTS..tbDohOperationsHAI ");
                query.Append("(HfHudCode, NumHai, NumDischarges, InfectionRate, PatientNumVap, TotalVentilatorDays, ResultVap, PatientNumBsi, TotalNumCentralline, ResultBsi, PatientNumUti, TotalCatheterDays, ResultUti, NumSsi, TotalProceduresDone, ResultSsi, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                query.Append("VALUES ");
                query.Append("(@HfHudCode, @NumHai, @NumDischarges, @InfectionRate, @PatientNumVap, @TotalVentilatorDays, @ResultVap, @PatientNumBsi, @TotalNumCentralline, @ResultBsi, @PatientNumUti, @TotalCatheterDays, @ResultUti, @NumSsi, @TotalProceduresDone, @ResultSsi, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                query.Append("SELECT SCOPE_IDENTITY();");

                // Every value of dbObj is bound as a parameter, so the model's contents never
                // become part of the SQL text; HfHudCode is taken from the caller, so an insert
                // can create either a NULL or a non-null row.
                SqlCommand command = new SqlCommand(query.ToString(), connection);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@NumHai", dbObj.NumHai);
                command.Parameters.AddWithValue("@NumDischarges", dbObj.NumDischarges);
                command.Parameters.AddWithValue("@InfectionRate", dbObj.InfectionRate);
                command.Parameters.AddWithValue("@PatientNumVap", dbObj.PatientNumVap);
                command.Parameters.AddWithValue("@TotalVentilatorDays", dbObj.TotalVentilatorDays);
                command.Parameters.AddWithValue("@ResultVap", dbObj.ResultVap);
                command.Parameters.AddWithValue("@PatientNumBsi", dbObj.PatientNumBsi);
                command.Parameters.AddWithValue("@TotalNumCentralline", dbObj.TotalNumCentralline);
                command.Parameters.AddWithValue("@ResultBsi", dbObj.ResultBsi);
                command.Parameters.AddWithValue("@PatientNumUti", dbObj.PatientNumUti);
                command.Parameters.AddWithValue("@TotalCatheterDays", dbObj.TotalCatheterDays);
                command.Parameters.AddWithValue("@ResultUti", dbObj.ResultUti);
                command.Parameters.AddWithValue("@NumSsi", dbObj.NumSsi);
                command.Parameters.AddWithValue("@TotalProceduresDone", dbObj.TotalProceduresDone);
                command.Parameters.AddWithValue("@ResultSsi", dbObj.ResultSsi);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                //Execute query command
                var result = command.ExecuteScalar();

                //close connection
                connection.Close();

                // ExecuteScalar returns the first column of the first row, here the SCOPE_IDENTITY
                // value as a decimal; for example 42 becomes the text "42" and is parsed to the
                // int 42.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the HAI row with dbObj.Id from dbObj, but only if that row
        /// has a non-null HfHudCode.
        /// </summary>
        public int UpdateOperationsHAI(OperationsHAIDbModel dbObj)
        {
            try
            {
                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                // The clause pieces are joined without line breaks, so the trailing commas and
                // spaces in each piece are what keep the SQL valid; take care with them when
                // adding or removing a column.
                query.Append("UPDATE REPORTS..tbDohOperationsHAI ");
                query.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                query.Append(string.Format("NumHai = @NumHai,"));
                query.Append(string.Format("NumDischarges = @NumDischarges,"));
                query.Append(string.Format("InfectionRate = @InfectionRate,"));
                query.Append(string.Format("PatientNumVap = @PatientNumVap,"));
                query.Append(string.Format("TotalVentilatorDays = @TotalVentilatorDays,"));
                query.Append(string.Format("ResultVap = @ResultVap,"));
                query.Append(string.Format("PatientNumBsi = @PatientNumBsi,"));
                query.Append(string.Format("TotalNumCentralline = @TotalNumCentralline,"));
                query.Append(string.Format("ResultBsi = @ResultBsi,"));
                query.Append(string.Format("PatientNumUti = @PatientNumUti,"));
                query.Append(string.Format("TotalCatheterDays = @TotalCatheterDays,"));
                query.Append(string.Format("ResultUti = @ResultUti,"));
                query.Append(string.Format("NumSsi = @NumSsi,"));
                query.Append(string.Format("TotalProceduresDone = @TotalProceduresDone,"));
                query.Append(string.Format("ResultSsi = @ResultSsi,"));
                query.Append(string.Format("ReportingYear = @ReportingYear,"));
                query.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                query.Append(string.Format("Draft = @Draft, "));
                query.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                query.Append(string.Format("Version = @Version, "));
                query.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Rows with a NULL HfHudCode are never changed here, even when their Id matches,
                // so calling update on such a row changes nothing and raises no error.
                query.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                // The parameters are bound by name, so the order of AddWithValue calls does not
                // have to follow the order of the SET list.
                SqlCommand command = new SqlCommand(query.ToString(), connection);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@NumHai", dbObj.NumHai);
                command.Parameters.AddWithValue("@NumDischarges", dbObj.NumDischarges);
                command.Parameters.AddWithValue("@InfectionRate", dbObj.InfectionRate);
                command.Parameters.AddWithValue("@PatientNumVap", dbObj.PatientNumVap);
                command.Parameters.AddWithValue("@TotalVentilatorDays", dbObj.TotalVentilatorDays);
                command.Parameters.AddWithValue("@ResultVap", dbObj.ResultVap);
                command.Parameters.AddWithValue("@PatientNumBsi", dbObj.PatientNumBsi);
                command.Parameters.AddWithValue("@TotalNumCentralline", dbObj.TotalNumCentralline);
                command.Parameters.AddWithValue("@ResultBsi", dbObj.ResultBsi);
                command.Parameters.AddWithValue("@PatientNumUti", dbObj.PatientNumUti);
                command.Parameters.AddWithValue("@TotalCatheterDays", dbObj.TotalCatheterDays);
                command.Parameters.AddWithValue("@ResultUti", dbObj.ResultUti);
                command.Parameters.AddWithValue("@NumSsi", dbObj.NumSsi);
                command.Parameters.AddWithValue("@TotalProceduresDone", dbObj.TotalProceduresDone);
                command.Parameters.AddWithValue("@ResultSsi", dbObj.ResultSsi);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                command.Parameters.AddWithValue("@Id", dbObj.Id);

                //Execute query command
                int result = command.ExecuteNonQuery();

                //close connection
                connection.Close();

                // The affected-row count in result is not checked, so the same Id comes back
                // whether one row or none was updated.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every major-operation row with a non-null HfHudCode, over all years, or null
        /// when there are none.
        /// </summary>
        public IEnumerable<OperationsMajorOptDbModel> GetOperationsMajorOptList()
        {
            try
            {
                // Stays null when the query returns no rows, so callers get null rather than an
                // empty list.
                List<OperationsMajorOptDbModel> modelList = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                // No ORDER BY is given, so the list comes back in whatever order the server
                // returns the rows.
                query.Append("WHERE HfHudCode IS NOT NULL");

                // This query has no parameters, so nothing is bound before it runs.
                SqlCommand command = new SqlCommand(query.ToString(), connection);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The list is only created once HasRows is known to be true; every row
                        // read afterwards is appended.
                        modelList = new List<OperationsMajorOptDbModel>();
                        while (reader.Read())
                        {
                            // HfHudCode is read through the indexer and ToString, so a NULL would
                            // become an empty string, while the GetInt32, GetString, GetBoolean
                            // and GetDateTime calls throw on NULL or on a column of a different
                            // type.
                            modelList.Add(new OperationsMajorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return list
                return modelList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Like GetOperationsMajorOptList, but keeps only rows for one reporting year; returns null
        /// when none match.
        /// </summary>
        public IEnumerable<OperationsMajorOptDbModel> GetOperationsMajorOptListByYear(string year)
        {
            try
            {
                List<OperationsMajorOptDbModel> modelList = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                // ReportingYear is compared as an exact match to the parameter, so "2020" and "
                // 2020" are different years.
                query.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @Year");

                SqlCommand command = new SqlCommand(query.ToString(), connection);
                // The null check keeps @Year always supplied, as a parameter with a null value
                // would be left out and the statement would fail.
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        modelList = new List<OperationsMajorOptDbModel>();
                        while (reader.Read())
                        {
                            modelList.Add(new OperationsMajorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return list
                return modelList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the major-operation rows for a year from either the stored procedure or the
        /// NULL-HfHudCode table rows, filling only code, name, count and year.
        /// </summary>
        public IEnumerable<OperationsMajorOptDbModel> GetEmrOperationsMajorOptListByYear(string year)
        {
            try
            {
                List<OperationsMajorOptDbModel> modelList = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                // The same exact "SP" test as in the HAI read decides between the procedure and
                // the table query.
                if (_fetchDataSource == "SP")
                {
                    // The procedure receives @Year positionally and must return OperationCode,
                    // SurgicalOperation, Number and ReportingYear, since those are the only
                    // columns mapped below.
                    query.Append("REPORTS..sp_Doh_Chapter17 @Year");
                }
                else
                {
                    query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                    query.Append("WHERE HfHudCode IS NULL AND ReportingYear = @Year ");
                    // The ordering is numeric and descending, so a Number of 120 comes before 45,
                    // which in turn comes before 9; ordering by text would put 9 first. The
                    // procedure path does its own ordering.
                    query.Append("ORDER BY CAST(Number AS INT) DESC");
                }
                
                SqlCommand command = new SqlCommand(query.ToString(), connection);
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);
                // The ten-minute timeout covers both paths, because the command is created after
                // the branch has been chosen.
                command.CommandTimeout = 600;

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        modelList = new List<OperationsMajorOptDbModel>();
                        while (reader.Read())
                        {
                            // Id, HfHudCode, the dates, Draft and Version are not read here and
                            // keep their default values in each model, so these results cannot be
                            // used to update rows by Id.
                            modelList.Add(new OperationsMajorOptDbModel
                            {
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear"))
                            });
                        }
                    }
                }

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return list
                return modelList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one major-operation row by Id among rows with a non-null HfHudCode; returns
        /// null when it is not found.
        /// </summary>
        public OperationsMajorOptDbModel GetOperationsMajorOptById(int id)
        {
            try
            {
                OperationsMajorOptDbModel model = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                // The int id is formatted into the SQL text inside quotes, for example Id = '7',
                // and SQL Server converts the quoted text to a number to compare it with the Id
                // column.
                query.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                // No parameters are bound here, because the id is already part of the command
                // text.
                SqlCommand command = new SqlCommand(query.ToString(), connection);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // An Id is expected to match at most one row, and only the first row read
                        // is mapped.
                        if (reader.Read())
                        {
                            model = new OperationsMajorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return model
                return model;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first major-operation row for a year, from rows with a non-null HfHudCode.
        /// </summary>
        public OperationsMajorOptDbModel GetOperationsMajorOptByYear(string year)
        {
            try
            {
                // Unlike the other single-row readers, this starts with an empty model, so a year
                // with no rows returns an object with default values rather than null; callers
                // must look at its fields, such as Id being 0, to notice that nothing was found.
                OperationsMajorOptDbModel model = new OperationsMajorOptDbModel();

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                query.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @Year");

                SqlCommand command = new SqlCommand(query.ToString(), connection);
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // A year usually holds several operation rows, yet only the first one read
                        // is returned, and without an ORDER BY which row that is depends on the
                        // server.
                        if (reader.Read())
                        {
                            model = new OperationsMajorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return model
                return model;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the first major-operation row for a year whose OperationCode ends with the given
        /// code, among rows with a non-null HfHudCode.
        /// </summary>
        public OperationsMajorOptDbModel GetOperationsMajorOptByOperCode(string operationCode, string year)
        {
            try
            {
                // Starts as an empty model, so no match returns default values rather than null.
                OperationsMajorOptDbModel model = new OperationsMajorOptDbModel();

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMajorOpt ");
                // The pattern is '%' followed by the parameter, which is a suffix match: a code of
                // "123" matches both "123" and "A123". Any % or _ in operationCode also works as a
                // wildcard, and an empty code matches every row of the year.
                query.Append("WHERE HfHudCode IS NOT NULL AND OperationCode LIKE '%' + @OperationCode AND ReportingYear = @Year");

                SqlCommand command = new SqlCommand(query.ToString(), connection);
                // A null code becomes an empty string, and that matches every OperationCode in the
                // year rather than none.
                command.Parameters.AddWithValue("@OperationCode", operationCode ?? string.Empty);
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // When the suffix matches more than one code, only the first row read is
                        // returned.
                        if (reader.Read())
                        {
                            model = new OperationsMajorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return model
                return model;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one major-operation row from dbObj and returns its new identity value.
        /// </summary>
        public int AddOperationsMajorOpt(OperationsMajorOptDbModel dbObj)
        {
            try
            {
                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("INSERT INTO REPORTS..tbDohOperationsMajorOpt ");
                query.Append("(HfHudCode, OperationCode, SurgicalOperation, Number, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                query.Append("VALUES ");
                query.Append("(@HfHudCode, @OperationCode, @SurgicalOperation, @Number, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SELECT SCOPE_IDENTITY() runs in the same batch as the insert, so it returns the
                // identity of this insert.
                query.Append("SELECT SCOPE_IDENTITY();");

                // HfHudCode comes from dbObj, so a NULL value creates a row that only the Emr
                // reader sees and that neither update can change.
                SqlCommand command = new SqlCommand(query.ToString(), connection);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@OperationCode", dbObj.OperationCode);
                command.Parameters.AddWithValue("@SurgicalOperation", dbObj.SurgicalOperation);
                command.Parameters.AddWithValue("@Number", dbObj.Number);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                //Execute query command
                var result = command.ExecuteScalar();

                //close connection
                connection.Close();

                // The decimal identity value is turned into text and parsed as an int, for example
                // 15 becomes "15" and then 15.
                return int.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites every column of the major-operation row that has dbObj.Id, if that row's
        /// HfHudCode is non-null, and returns dbObj.Id.
        /// </summary>
        public int UpdateOperationsMajorOpt(OperationsMajorOptDbModel dbObj)
        {
            try
            {
                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("UPDATE REPORTS..tbDohOperationsMajorOpt ");
                // The pieces have no line breaks between them, so each comma and trailing space is
                // needed to keep the SET list valid.
                query.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                query.Append(string.Format("OperationCode = @OperationCode,"));
                query.Append(string.Format("SurgicalOperation = @SurgicalOperation,"));
                query.Append(string.Format("Number = @Number,"));
                query.Append(string.Format("ReportingYear = @ReportingYear,"));
                query.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                query.Append(string.Format("Draft = @Draft, "));
                query.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                query.Append(string.Format("Version = @Version, "));
                query.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Rows whose HfHudCode is NULL cannot be changed by this update.
                query.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand command = new SqlCommand(query.ToString(), connection);
                // @Id is bound first here, but binding by name makes the order of the calls
                // irrelevant.
                command.Parameters.AddWithValue("@Id", dbObj.Id);
                command.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                command.Parameters.AddWithValue("@OperationCode", dbObj.OperationCode);
                command.Parameters.AddWithValue("@SurgicalOperation", dbObj.SurgicalOperation);
                command.Parameters.AddWithValue("@Number", dbObj.Number);
                command.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                command.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                command.Parameters.AddWithValue("@Draft", dbObj.Draft);
                command.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                command.Parameters.AddWithValue("@Version", dbObj.Version);
                command.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                //Execute query command
                int result = command.ExecuteNonQuery();

                //close connection
                connection.Close();

                // The row count from ExecuteNonQuery is ignored, so dbObj.Id is returned even when
                // no row matched.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every minor-operation row with a non-null HfHudCode over all years, or null when
        /// there are none; the mapping matches the major-operation readers.
        /// </summary>
        public IEnumerable<OperationsMinorOptDbModel> GetOperationsMinorOptList()
        {
            try
            {
                // Stays null for an empty result, so callers must check for null before iterating.
                List<OperationsMinorOptDbModel> modelList = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                // No year filter and no ORDER BY, so all years come back in the order the server
                // returns them.
                query.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand command = new SqlCommand(query.ToString(), connection);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The list is only allocated once at least one row exists.
                        modelList = new List<OperationsMinorOptDbModel>();
                        while (reader.Read())
                        {
                            // The typed getters throw on NULL or on a mismatched column type; only
                            // HfHudCode goes through the indexer and ToString, which turns a NULL
                            // into an empty string.
                            modelList.Add(new OperationsMinorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return list
                return modelList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the minor-operation rows for one reporting year with a non-null HfHudCode, or
        /// null when none match.
        /// </summary>
        public IEnumerable<OperationsMinorOptDbModel> GetOperationsMinorOptListByYear(string year)
        {
            try
            {
                List<OperationsMinorOptDbModel> modelList = null;

                //SQL Database connection
                using SqlConnection connection = new SqlConnection(_connectionString);
                connection.Open();

                //SQL commands
                StringBuilder query = new StringBuilder();
                query.Append("SELECT * FROM REPORTS..tbDohOperationsMinorOpt ");
                // The year is matched exactly against ReportingYear as bound text.
                query.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @Year");

                SqlCommand command = new SqlCommand(query.ToString(), connection);
                // A null year is replaced by an empty string so that @Year is always supplied to
                // the server.
                command.Parameters.AddWithValue("@Year", year ?? string.Empty);

                //Execute query command
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Rows are appended in the order they are read; the query sets no order.
                        modelList = new List<OperationsMinorOptDbModel>();
                        while (reader.Read())
                        {
                            modelList.Add(new OperationsMinorOptDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                OperationCode = reader.GetString(reader.GetOrdinal("OperationCode")),
                                SurgicalOperation = reader.GetString(reader.GetOrdinal("SurgicalOperation")),
                                Number = reader.GetInt32(reader.GetOrdinal("Number")),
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

                //close connection
                connection.Close();

                //memory release
                query = null;

                //return list
                return modelList;
            }
            catch (Exception ex)
            {
                // As in the other methods, the exception goes back to the caller after the using
                // declaration has disposed the connection.
                throw ex;
            }
        }
    }
}
