/*
 * Reads and writes rows of three REPORTS tables (bed capacity, discharges by delivery, and ER
 * discharges) through plain ADO.NET. Each method opens its own SqlConnection from
 * _connectionString, runs one command, maps the result columns by name into a model and closes the
 * connection, so calls share no state beyond the two configuration fields. Apart from the two EMR
 * lookups, every read and update keeps only rows whose HfHudCode is not null. The EMR lookups read
 * the rows whose HfHudCode is null, or call a stored procedure, depending on _fetchDataSource.
 * Every method catches exceptions only to rethrow them to the caller.
 */
using BelriVik.Library.DbContract;
using BelriVik.Library.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace BelriVik.Library.DbQuery {
    public partial class LocalDbData : ILocalDbData
    {
        /// <summary>
        /// Every method opens a new SqlConnection from this string and keeps none between calls, so
        /// the methods can be called in any order and from separate callers without sharing a
        /// connection.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Read only by the two EMR lookups: the exact, case-sensitive text "SP" makes them call a
        /// stored procedure. Any other value, including null, makes them read the table rows whose
        /// HfHudCode is null.
        /// </summary>
        private string _fetchDataSource;

        /// <summary>
        /// Get bed capacity list in local database.
        /// </summary>
        public IEnumerable<BedCapacityDbModel> GetBedCapacityList()
        {
            // The catch only rethrows, so connection failures, SQL errors and mapping errors all
            // reach the caller. The using declaration on the connection still disposes it on that
            // path, because disposal runs when the try block is left.
            try
            {
                // Stays null unless the reader reports rows. An empty table, or one where every
                // HfHudCode is null, therefore yields null rather than an empty list, and callers
                // must check for null before enumerating.
                List<BedCapacityDbModel> dbObjList = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                // Open must come before ExecuteReader; SqlClient rejects commands on a closed
                // connection with InvalidOperationException.
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                // The fragments are appended with no separator, so the trailing space after the
                // table name keeps the SQL from reading "tbDohBedCapacityWHERE". Because of SELECT
                // *, the mapping below depends on column names, not positions.
                sqlString.Append("SELECT * FROM REPORTS..tbDohBedCapacity ");
                // Rows with a HfHudCode are per-facility rows. Rows with a NULL HfHudCode are the
                // ones GetEmrBedCapacityByYear reads in table mode, and this filter keeps the two
                // sets apart.
                sqlString.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                // The reader is disposed at the end of this block, before the connection is
                // closed. While it is open, no other command can run on the same connection.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // The list is created only once rows are known to exist, which is what
                        // makes the empty case return null.
                        dbObjList = new List<BedCapacityDbModel>();
                        // Reads every matching row in the order the server sends them; with no
                        // ORDER BY, that order is not fixed between calls.
                        while (reader.Read())
                        {
                            // Id, the three dates, Draft and Version use typed getters. These
                            // throw SqlNullValueException on a NULL and InvalidCastException on
                            // another column type. The string fields go through the indexer and
                            // ToString, so a NULL becomes "" instead of failing, and a numeric
                            // column becomes its text, e.g. 120 becomes "120".
                            dbObjList.Add(new BedCapacityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                AuthorizeBedCapacity = reader["AuthorizeBedCapacity"].ToString(),
                                ImplementingBed = reader["ImplementingBed"].ToString(),
                                BedOccupancyRate = reader["BedOccupancyRate"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }
                // Dispose from the using declaration runs after this Close; calling both is
                // harmless.
                sqlConnection.Close();
                sqlString = null;
                // Either null or a list with one model per facility row.
                return dbObjList;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception to the caller without wrapping or logging it.
                throw ex;
            }
        }

        /// <summary>
        /// Get bed capacity list by year in local database.
        /// </summary>
        /// <param name="year">Filter by year.</param>
        public IEnumerable<BedCapacityDbModel> GetBedCapacityListByYear(string year)
        {
            try
            {
                // Null when no facility row has the given year, as in GetBedCapacityList.
                List<BedCapacityDbModel> dbObjList = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohBedCapacity ");
                // The year is sent as a parameter, so its text is never spliced into the SQL.
                sqlString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                // AddWithValue sends a .NET string as nvarchar. A null year becomes "", because a
                // parameter whose value is null counts as not supplied and the command would fail.
                // With "", only rows whose ReportingYear equals the empty string can match.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObjList = new List<BedCapacityDbModel>();
                        while (reader.Read())
                        {
                            // Same column mapping as GetBedCapacityList. A change to a column name
                            // or type must be repeated in the other three bed-capacity readers
                            // that build full models.
                            dbObjList.Add(new BedCapacityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                AuthorizeBedCapacity = reader["AuthorizeBedCapacity"].ToString(),
                                ImplementingBed = reader["ImplementingBed"].ToString(),
                                BedOccupancyRate = reader["BedOccupancyRate"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }
                // Closed only after the reader block has finished with it.
                sqlConnection.Close();
                sqlString = null;
                // Null or a list, exactly as in GetBedCapacityList.
                return dbObjList;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller unchanged in type.
                throw ex;
            }
        }

        /// <summary>
        /// Add bed capacity to local database.
        /// </summary>
        /// <param name="dbObj">Bed capacity model.</param>
        public int AddBedCapacity(BedCapacityDbModel dbObj)
        {
            // Id is not in the column list. The value read back through SCOPE_IDENTITY below is
            // what identifies the new row and is returned to the caller.
            try
            {
                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("INSERT INTO REPORTS..tbDohBedCapacity ");
                // The column list and the VALUES list pair up by position, so adding a column
                // means adding it at the same place in both lists and adding a matching parameter.
                sqlString.Append("(HfHudCode, AuthorizeBedCapacity, ImplementingBed, BedOccupancyRate, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sqlString.Append("VALUES ");
                sqlString.Append("(@HfHudCode, @AuthorizeBedCapacity, @ImplementingBed, @BedOccupancyRate, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // SCOPE_IDENTITY() runs in the same batch and scope as the INSERT, so it returns
                // the identity created by this insert, not one made by a trigger or another
                // session. SQL Server returns it as a numeric value, hence the parse at the end.
                sqlString.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                // AddWithValue infers the SQL type from each runtime value: string to nvarchar,
                // bool to bit, DateTime to datetime, int to int. A null string property leaves its
                // parameter without a value and the command is rejected, so every string field of
                // dbObj must be non-null.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@AuthorizeBedCapacity", dbObj.AuthorizeBedCapacity);
                cmd.Parameters.AddWithValue("@ImplementingBed", dbObj.ImplementingBed);
                cmd.Parameters.AddWithValue("@BedOccupancyRate", dbObj.BedOccupancyRate);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // ExecuteScalar returns the first column of the first row of the first result set.
                // The INSERT produces no result set, so that value is the SCOPE_IDENTITY one.
                object executeScalarResult = cmd.ExecuteScalar();
                sqlConnection.Close();
                // The identity arrives as a decimal, e.g. 42, whose ToString is "42", which
                // int.Parse turns into 42. A DBNull result would give "" and a FormatException; a
                // value above int.MaxValue would give an OverflowException.
                return int.Parse(executeScalarResult.ToString());
            }
            catch (Exception ex)
            {
                // Any failure, including the parse above, reaches the caller; the inserted row
                // stays in the table if only the parse failed.
                throw ex;
            }
        }

        /// <summary>
        /// Update bed capacity to local database.
        /// </summary>
        /// <param name="dbObj">Bed capacity model.</param>
        public int UpdateBedCapacity(BedCapacityDbModel dbObj)
        {
            try
            {
                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                // The SET fragments below are joined with no separator, so each must end in a
                // comma or a space. The result reads "SET HfHudCode =
                // @HfHudCode,AuthorizeBedCapacity = ...", which is valid SQL. string.Format with
                // no placeholders returns its text as it is.
                sqlString.Append("UPDATE REPORTS..tbDohBedCapacity ");
                sqlString.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sqlString.Append(string.Format("AuthorizeBedCapacity = @AuthorizeBedCapacity,"));
                sqlString.Append(string.Format("ImplementingBed = @ImplementingBed,"));
                sqlString.Append(string.Format("BedOccupancyRate = @BedOccupancyRate,"));
                sqlString.Append(string.Format("ReportingYear = @ReportingYear,"));
                sqlString.Append(string.Format("ReportedDateTime = @ReportedDateTime, "));
                sqlString.Append(string.Format("Draft = @Draft, "));
                sqlString.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sqlString.Append(string.Format("Version = @Version, "));
                // The last assignment ends with a space, not a comma, so the WHERE clause follows
                // a complete SET list.
                sqlString.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Only a row with this Id and a non-null HfHudCode is changed; an EMR row with a
                // NULL HfHudCode is never touched here. Every listed column, including
                // InsertDateTime, is overwritten from the model, so the caller must pass the full
                // current row, not just the changed fields.
                sqlString.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                // The same non-null rule as in AddBedCapacity applies to every string property.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@AuthorizeBedCapacity", dbObj.AuthorizeBedCapacity);
                cmd.Parameters.AddWithValue("@ImplementingBed", dbObj.ImplementingBed);
                cmd.Parameters.AddWithValue("@BedOccupancyRate", dbObj.BedOccupancyRate);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // SqlClient binds parameters by name, so adding @Id last has no effect on the
                // order in which the values are used.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);

                // ExecuteNonQuery returns the number of rows changed: 1 when the Id matched a
                // facility row, 0 when it did not.
                int result = cmd.ExecuteNonQuery();
                sqlConnection.Close();
                // The method returns the Id it was given, so its return value does not show
                // whether a row was changed.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                // SQL errors such as a type mismatch on a parameter surface here and are rethrown.
                throw ex;
            }
        }

        /// <summary>
        /// Get bed capacity by id in local database.
        /// </summary>
        /// <param name="id">Filter by id.</param>
        public BedCapacityDbModel GetBedCapacityId(int id)
        {
            try
            {
                // Stays null when no facility row has this Id.
                BedCapacityDbModel dbObj = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohBedCapacity ");
                // The int is formatted into the SQL text inside quotes, e.g. id 7 gives "Id =
                // '7'". SQL Server converts the quoted literal to the column's int type before
                // comparing. Because id is an int, only digits and a leading minus sign can appear
                // in it.
                sqlString.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row is mapped; any further rows with the same Id would be
                        // ignored.
                        if (reader.Read())
                        {
                            dbObj = new BedCapacityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                AuthorizeBedCapacity = reader["AuthorizeBedCapacity"].ToString(),
                                ImplementingBed = reader["ImplementingBed"].ToString(),
                                BedOccupancyRate = reader["BedOccupancyRate"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Null or one fully mapped model.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get bed capacity by year in local database.
        /// </summary>
        /// <param name="year">Filter by year.</param>
        public BedCapacityDbModel GetBedCapacityByYear(string year)
        {
            try
            {
                // Starts as a new model rather than null. When no facility row has the year, the
                // caller gets a model with default property values, whereas GetBedCapacityId
                // returns null in the same case.
                BedCapacityDbModel dbObj = new BedCapacityDbModel();

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohBedCapacity ");
                sqlString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                // A null year becomes "" for the reason given in GetBedCapacityListByYear.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // If several facilities share the year, only the first row returned is
                        // mapped. There is no ORDER BY, so which facility that is is not fixed;
                        // GetBedCapacityListByYear returns them all.
                        if (reader.Read())
                        {
                            dbObj = new BedCapacityDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                AuthorizeBedCapacity = reader["AuthorizeBedCapacity"].ToString(),
                                ImplementingBed = reader["ImplementingBed"].ToString(),
                                BedOccupancyRate = reader["BedOccupancyRate"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Returns the default model when nothing matched, so checking for null does not
                // detect the empty case.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get EMR bed capacity by year.
        /// </summary>
        public BedCapacityDbModel GetEmrBedCapacityByYear(string year)
        {
            try
            {
                // Stays null when the chosen command returns no rows for the year.
                BedCapacityDbModel dbObj = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();

                // This is an ordinal, case-sensitive comparison, so values such as "sp" or "SP "
                // take the table branch.
                if (_fetchDataSource == "SP")
                {
                    // With the default CommandType.Text, a batch that starts with a procedure name
                    // runs that procedure, passing @ReportingYear as its first positional
                    // argument. Its first result set must contain the four columns mapped below,
                    // because they are read by name.
                    sqlString.Append("REPORTS..sp_Doh_Chapter3 @ReportingYear");
                }
                else
                {
                    sqlString.Append("SELECT * FROM REPORTS..tbDohBedCapacity ");
                    // The reverse of the facility filter: only the row without a HfHudCode is read
                    // in this mode.
                    sqlString.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                // One parameter serves both command shapes, since both refer to @ReportingYear.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Allows either command up to 600 seconds, twenty times SqlClient's default of 30,
                // before it is cancelled with a timeout exception.
                cmd.CommandTimeout = 600;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Only these four values are read, all through ToString, so a NULL
                            // becomes "". Id, HfHudCode, the dates, Draft and Version keep their
                            // defaults, so this model is not a complete row.
                            dbObj = new BedCapacityDbModel
                            {
                                AuthorizeBedCapacity = reader["AuthorizeBedCapacity"].ToString(),
                                ImplementingBed = reader["ImplementingBed"].ToString(),
                                BedOccupancyRate = reader["BedOccupancyRate"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString()
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Null or a partly filled model.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Timeouts and procedure errors are rethrown here.
                throw ex;
            }
        }

        /// <summary>
        /// Get discharges delivery list in local database.
        /// </summary>
        public IEnumerable<DischargesNumberDeliveriesDbModel> GetDischargesDeliveryList()
        {
            try
            {
                // Stays null when no facility delivery row exists.
                List<DischargesNumberDeliveriesDbModel> dbObjList = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                // The trailing space keeps the table name and the WHERE keyword apart when the
                // fragments are joined.
                sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries ");
                // Same facility-only filter as the bed-capacity reads; rows with a NULL HfHudCode
                // belong to GetEmrDischargesDeliveryByYear.
                sqlString.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObjList = new List<DischargesNumberDeliveriesDbModel>();
                        while (reader.Read())
                        {
                            // Unlike the bed-capacity mapping, the four totals and ReportingYear
                            // use GetString. They must be character columns and must not be NULL,
                            // or the read throws. A single such row fails the whole call, and no
                            // partial list is returned.
                            dbObjList.Add(new DischargesNumberDeliveriesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalifDelivery = reader.GetString(reader.GetOrdinal("TotalifDelivery")),
                                TotalLbvDelivery = reader.GetString(reader.GetOrdinal("TotalLbvDelivery")),
                                TotalLbcDelivery = reader.GetString(reader.GetOrdinal("TotalLbcDelivery")),
                                TotalOtherDelivery = reader.GetString(reader.GetOrdinal("TotalOtherDelivery")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }
                // Closed after the reader has been disposed.
                sqlConnection.Close();
                sqlString = null;
                // Null or one model per facility row.
                return dbObjList;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get discharges delivery list by year in local database.
        /// </summary>
        /// <param name="year">Filter by year.</param>
        public IEnumerable<DischargesNumberDeliveriesDbModel> GetDischargesDeliveryListByYear(string year)
        {
            try
            {
                // Stays null when no facility row has the given year.
                List<DischargesNumberDeliveriesDbModel> dbObjList = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries ");
                sqlString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                // A null year becomes "", so the parameter always has a value.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObjList = new List<DischargesNumberDeliveriesDbModel>();
                        while (reader.Read())
                        {
                            // Same mapping as GetDischargesDeliveryList, including GetString for
                            // ReportingYear. GetDischargesDeliveryById and
                            // GetDischargesDeliveryByYear read ReportingYear through ToString
                            // instead, so a NULL year fails here but becomes "" there.
                            dbObjList.Add(new DischargesNumberDeliveriesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalifDelivery = reader.GetString(reader.GetOrdinal("TotalifDelivery")),
                                TotalLbvDelivery = reader.GetString(reader.GetOrdinal("TotalLbvDelivery")),
                                TotalLbcDelivery = reader.GetString(reader.GetOrdinal("TotalLbcDelivery")),
                                TotalOtherDelivery = reader.GetString(reader.GetOrdinal("TotalOtherDelivery")),
                                ReportingYear = reader.GetString(reader.GetOrdinal("ReportingYear")),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            });
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Null or a list.
                return dbObjList;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Add discharges delivery to local database.
        /// </summary>
        /// <param name="dbObj">Discharges delivery model.</param>
        public int AddDischargesDelivery(DischargesNumberDeliveriesDbModel dbObj)
        {
            try
            {
                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("INSERT INTO REPORTS..tbDohDischargesNumberDeliveries ");
                // The column and VALUES lists pair up by position and must stay in step with the
                // parameters added below.
                sqlString.Append("(HfHudCode, TotalifDelivery, TotalLbvDelivery, TotalLbcDelivery, TotalOtherDelivery, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sqlString.Append("VALUES ");
                sqlString.Append("(@HfHudCode, @TotalifDelivery, @TotalLbvDelivery, @TotalLbcDelivery, @TotalOtherDelivery, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Returns the identity of this insert as a numeric value, read back by
                // ExecuteScalar.
                sqlString.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                // As in AddBedCapacity, each string property must be non-null, or its parameter
                // counts as not supplied.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalifDelivery", dbObj.TotalifDelivery);
                cmd.Parameters.AddWithValue("@TotalLbvDelivery", dbObj.TotalLbvDelivery);
                cmd.Parameters.AddWithValue("@TotalLbcDelivery", dbObj.TotalLbcDelivery);
                cmd.Parameters.AddWithValue("@TotalOtherDelivery", dbObj.TotalOtherDelivery);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT returns no result set, so the scalar is the SCOPE_IDENTITY value.
                object executeScalarResult = cmd.ExecuteScalar();
                sqlConnection.Close();
                // For example, a decimal 15 becomes "15" and then 15. A DBNull result would make
                // int.Parse throw FormatException.
                return int.Parse(executeScalarResult.ToString());
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Update discharges delivery to local database.
        /// </summary>
        /// <param name="dbObj">Discharges delivery model.</param>
        public int UpdateDischargesDelivery(DischargesNumberDeliveriesDbModel dbObj)
        {
            try
            {
                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                // The SET fragments are joined with no separator, so each ends in a comma or a
                // space to keep the statement valid.
                sqlString.Append("UPDATE REPORTS..tbDohDischargesNumberDeliveries ");
                sqlString.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sqlString.Append(string.Format("TotalifDelivery = @TotalifDelivery,"));
                sqlString.Append(string.Format("TotalLbvDelivery = @TotalLbvDelivery,"));
                sqlString.Append(string.Format("TotalLbcDelivery = @TotalLbcDelivery,"));
                sqlString.Append(string.Format("TotalOtherDelivery = @TotalOtherDelivery,"));
                sqlString.Append(string.Format("ReportingYear = @ReportingYear,"));
                sqlString.Append(string.Format("ReportedDateTime = @ReportedDateTime, "));
                sqlString.Append(string.Format("Draft = @Draft, "));
                sqlString.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sqlString.Append(string.Format("Version = @Version, "));
                sqlString.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Only a facility row with this Id is changed, and all listed columns are replaced
                // from the model, including InsertDateTime.
                sqlString.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@TotalifDelivery", dbObj.TotalifDelivery);
                cmd.Parameters.AddWithValue("@TotalLbvDelivery", dbObj.TotalLbvDelivery);
                cmd.Parameters.AddWithValue("@TotalLbcDelivery", dbObj.TotalLbcDelivery);
                cmd.Parameters.AddWithValue("@TotalOtherDelivery", dbObj.TotalOtherDelivery);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // Bound by name, so its position in the parameter collection does not matter.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);

                // Returns 1 when a facility row with this Id was updated and 0 otherwise.
                int result = cmd.ExecuteNonQuery();
                sqlConnection.Close();
                // The given Id is returned whether or not a row was changed.
                return dbObj.Id;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get discharges delivery by id in local database.
        /// </summary>
        /// <param name="id">Filter by id.</param>
        public DischargesNumberDeliveriesDbModel GetDischargesDeliveryById(int id)
        {
            try
            {
                // Stays null when no facility row has this Id.
                DischargesNumberDeliveriesDbModel dbObj = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries ");
                // The int is written into the SQL as a quoted literal, e.g. "Id = '12'", which SQL
                // Server converts to int; the doubled space is harmless.
                sqlString.Append(string.Format("WHERE  HfHudCode IS NOT NULL AND Id = '{0}'", id));

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Here ReportingYear goes through ToString, so a NULL year gives "".
                            // The totals still use GetString and throw on NULL.
                            dbObj = new DischargesNumberDeliveriesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalifDelivery = reader.GetString(reader.GetOrdinal("TotalifDelivery")),
                                TotalLbvDelivery = reader.GetString(reader.GetOrdinal("TotalLbvDelivery")),
                                TotalLbcDelivery = reader.GetString(reader.GetOrdinal("TotalLbcDelivery")),
                                TotalOtherDelivery = reader.GetString(reader.GetOrdinal("TotalOtherDelivery")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Null or one model.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get discharges delivery by year in local database.
        /// </summary>
        /// <param name="year">Filter by year.</param>
        public DischargesNumberDeliveriesDbModel GetDischargesDeliveryByYear(string year)
        {
            try
            {
                // Starts as a new model, so when no row matches the caller gets default values,
                // not null.
                DischargesNumberDeliveriesDbModel dbObj = new DischargesNumberDeliveriesDbModel();

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries ");
                sqlString.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                // A null year becomes "", so the parameter is always supplied.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Only the first row returned is mapped. Without ORDER BY, which
                        // facility's row that is, when several share the year, is not fixed.
                        if (reader.Read())
                        {
                            dbObj = new DischargesNumberDeliveriesDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalifDelivery = reader.GetString(reader.GetOrdinal("TotalifDelivery")),
                                TotalLbvDelivery = reader.GetString(reader.GetOrdinal("TotalLbvDelivery")),
                                TotalLbcDelivery = reader.GetString(reader.GetOrdinal("TotalLbcDelivery")),
                                TotalOtherDelivery = reader.GetString(reader.GetOrdinal("TotalOtherDelivery")),
                                ReportingYear = reader["ReportingYear"].ToString(),
                                ReportedDateTime = reader.GetDateTime(reader.GetOrdinal("ReportedDateTime")),
                                Draft = reader.GetBoolean(reader.GetOrdinal("Draft")),
                                DraftDateTime = reader.GetDateTime(reader.GetOrdinal("DraftDateTime")),
                                Version = reader.GetInt32(reader.GetOrdinal("Version")),
                                InsertDateTime = reader.GetDateTime(reader.GetOrdinal("InsertDateTime")),
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Returns the default model when nothing matched.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Get EMR discharges delivery by year.
        /// </summary>
        public DischargesNumberDeliveriesDbModel GetEmrDischargesDeliveryByYear(string year)
        {
            try
            {
                // Stays null when the chosen command returns nothing for the year.
                DischargesNumberDeliveriesDbModel dbObj = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();

                // Same case-sensitive switch as GetEmrBedCapacityByYear.
                if (_fetchDataSource == "SP")
                {
                    // Runs the procedure with the year as its first positional argument. Its first
                    // result set must include the four total columns and ReportingYear by name,
                    // and the totals must be non-NULL character values for GetString below.
                    sqlString.Append("REPORTS..sp_Doh_Chapter8 @ReportingYear");
                }
                else
                {
                    sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesNumberDeliveries ");
                    // Reads only the row without a HfHudCode, the reverse of the facility filter.
                    sqlString.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);
                // Either command may run up to 600 seconds before a timeout exception.
                cmd.CommandTimeout = 600;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Only the totals and ReportingYear are set, so this is not a complete
                            // row. A NULL total throws SqlNullValueException and fails the call,
                            // while a NULL ReportingYear becomes "".
                            dbObj = new DischargesNumberDeliveriesDbModel
                            {
                                TotalifDelivery = reader.GetString(reader.GetOrdinal("TotalifDelivery")),
                                TotalLbvDelivery = reader.GetString(reader.GetOrdinal("TotalLbvDelivery")),
                                TotalLbcDelivery = reader.GetString(reader.GetOrdinal("TotalLbcDelivery")),
                                TotalOtherDelivery = reader.GetString(reader.GetOrdinal("TotalOtherDelivery")),
                                ReportingYear = reader["ReportingYear"].ToString()
                            };
                        }
                    }
                }
                sqlConnection.Close();
                sqlString = null;
                // Null or a partly filled model.
                return dbObj;
            }
            catch (Exception ex)
            {
                // Timeouts and procedure errors are rethrown here.
                throw ex;
            }
        }

        /// <summary>
        /// Get discharges er list in local database.
        /// </summary>
        public IEnumerable<DischargesERDbModel> GetDischargesERList()
        {
            try
            {
                // Stays null when no facility ER row exists.
                List<DischargesERDbModel> dbObjList = null;

                using SqlConnection sqlConnection = new SqlConnection(_connectionString);
                sqlConnection.Open();

                StringBuilder sqlString = new StringBuilder();
                // The trailing space keeps the table name and the WHERE keyword apart.
                sqlString.Append("SELECT * FROM REPORTS..tbDohDischargesER ");
                // Same facility-only filter as the other tables.
                sqlString.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sqlString.ToString(), sqlConnection);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        dbObjList = new List<DischargesERDbModel>();
                        while (reader.Read())
                        {
                            // This table has TransactionDateTime where the others have
                            // ReportedDateTime. ErConsultations, Number, Icd10Code and
                            // Icd10Category use GetString, so each must be a non-NULL character
                            // column, or the whole read fails.
                            dbObjList.Add(new DischargesERDbModel
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ErConsultations = reader.GetString(reader.GetOrdinal("ErConsultations")),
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
                // Closed after the reader is disposed; the using declaration then disposes the
                // connection.
                sqlConnection.Close();
                sqlString = null;
                // Null or one model per facility ER row.
                return dbObjList;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller.
                throw ex;
            }
        }
    }
}
