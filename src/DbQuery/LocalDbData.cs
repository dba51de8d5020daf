/*
 * Reads and writes report rows in the REPORTS database on SQL Server: expense records, general
 * classification records and operations/deaths records. Every method opens its own connection from
 * _connectionString, builds a SQL text in a StringBuilder, binds values as named parameters, runs
 * it, and then either returns an Id or maps reader rows onto model objects by column name. The two
 * fields set by the two-argument constructor are the only shared state; _fetchDataSource only
 * steers GetEmrGenClassificationByYear between a stored procedure and a table query. Every table
 * query and update here filters on HfHudCode IS NOT NULL, except the table branch of the EMR
 * lookup, which reads only rows where it is null. Each catch rethrows, so callers receive the
 * connection, SQL or parse error.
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

        /*==== ADD EXPENSES ====*/
        public int AddExpenses(ExpensesDbModel dbObj)
        {
            // Inserts one expense row and returns the identity value the database generated for
            // it. No duplicate check is made, so calling twice with the same object stores two
            // rows with different Ids.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                // The connection is opened per call and disposed by the using declaration when the
                // method exits, whether it returns or throws.
                conn.Open();

                StringBuilder sb = new StringBuilder();
                // The REPORTS..tbDohExpenses form names the database and the table and leaves the
                // schema to the default of the login.
                sb.Append("INSERT INTO REPORTS..tbDohExpenses ");
                // The column list and the VALUES list must stay in the same order. The parameters
                // below bind by name, so their Add order does not matter, but each placeholder
                // here needs a matching AddWithValue.
                sb.Append("(HfHudCode, SalariesWages, EmployeeBenefits, Allowances, TotalPs, TotalAmountMedicine, TotalAmountMedicalSupplies, TotalAmountUtilities, TotalAmountNonMedicalservice, TotalMooe, AmountInfrastructure, AmountEquipment, TotalCo, GrandTotal, ReportingYear, TransactionDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @SalariesWages, @EmployeeBenefits, @Allowances, @TotalPs, @TotalAmountMedicine, @TotalAmountMedicalSupplies, @TotalAmountUtilities, @TotalAmountNonMedicalservice, @TotalMooe, @AmountInfrastructure, @AmountEquipment, @TotalCo, @GrandTotal, @ReportingYear, @TransactionDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                // Running SELECT SCOPE_IDENTITY() in the same batch returns the identity created
                // by this INSERT in this scope, not one created by a trigger or by another
                // session.
                sb.Append("SELECT SCOPE_IDENTITY();");
                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);

                // AddWithValue infers each SQL type from the .NET value. A property that is null
                // is sent as an unsupplied parameter and the command fails, so every property must
                // be filled before the call.
                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@SalariesWages", dbObj.SalariesWages);
                cmd.Parameters.AddWithValue("@EmployeeBenefits", dbObj.EmployeeBenefits);
                cmd.Parameters.AddWithValue("@Allowances", dbObj.Allowances);
                cmd.Parameters.AddWithValue("@TotalPs", dbObj.TotalPs);
                cmd.Parameters.AddWithValue("@TotalAmountMedicine", dbObj.TotalAmountMedicine);
                cmd.Parameters.AddWithValue("@TotalAmountMedicalSupplies", dbObj.TotalAmountMedicalSupplies);
                cmd.Parameters.AddWithValue("@TotalAmountUtilities", dbObj.TotalAmountUtilities);
                cmd.Parameters.AddWithValue("@TotalAmountNonMedicalservice", dbObj.TotalAmountNonMedicalservice);
                cmd.Parameters.AddWithValue("@TotalMooe", dbObj.TotalMooe);
                cmd.Parameters.AddWithValue("@AmountInfrastructure", dbObj.AmountInfrastructure);
                cmd.Parameters.AddWithValue("@AmountEquipment", dbObj.AmountEquipment);
                cmd.Parameters.AddWithValue("@TotalCo", dbObj.TotalCo);
                cmd.Parameters.AddWithValue("@GrandTotal", dbObj.GrandTotal);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                // The INSERT yields no result set, so ExecuteScalar returns the first column of
                // the row produced by the SELECT.
                object result = cmd.ExecuteScalar();
                // Closing before the parse means the connection is already released if Parse
                // throws; the using declaration still disposes it afterwards.
                conn.Close();

                // SCOPE_IDENTITY returns a numeric value, so it is converted through its string
                // form: an Id of 42 becomes "42" and parses to 42. An identity above
                // Int32.MaxValue makes Parse throw OverflowException.
                return Int32.Parse(result.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*=== UPDATE EXPENSES ====*/
        public int UpdateExpenses(ExpensesDbModel dbObj)
        {
            // Overwrites every stored column of the expense row whose Id equals dbObj.Id with the
            // values in dbObj, and returns dbObj.Id.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                // Each SET fragment ends in a comma or space because the fragments are joined with
                // no separator; dropping one would fuse two assignments into invalid SQL. The
                // string.Format calls contain no placeholders and return their text unchanged.
                sb.Append("UPDATE REPORTS..tbDohExpenses ");
                sb.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(string.Format("SalariesWages = @SalariesWages,"));
                sb.Append(string.Format("EmployeeBenefits = @EmployeeBenefits,"));
                sb.Append(string.Format("Allowances = @Allowances,"));
                sb.Append(string.Format("TotalPs = @TotalPs,"));
                sb.Append(string.Format("TotalAmountMedicine = @TotalAmountMedicine,"));
                sb.Append(string.Format("TotalAmountMedicalSupplies = @TotalAmountMedicalSupplies,"));
                sb.Append(string.Format("TotalAmountUtilities = @TotalAmountUtilities,"));
                sb.Append(string.Format("TotalAmountNonMedicalservice = @TotalAmountNonMedicalservice,"));
                sb.Append(string.Format("TotalMooe = @TotalMooe,"));
                sb.Append(string.Format("AmountInfrastructure = @AmountInfrastructure,"));
                sb.Append(string.Format("AmountEquipment = @AmountEquipment,"));
                sb.Append(string.Format("TotalCo = @TotalCo,"));
                sb.Append(string.Format("GrandTotal = @GrandTotal,"));
                sb.Append(string.Format("ReportingYear = @ReportingYear,"));
                sb.Append(string.Format("TransactionDateTime = @TransactionDateTime,"));
                sb.Append(string.Format("Draft = @Draft, "));
                sb.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(string.Format("Version = @Version, "));
                sb.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // The HfHudCode IS NOT NULL filter keeps rows with a null code out of reach of
                // this update, even when their Id matches.
                sb.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);

                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@SalariesWages", dbObj.SalariesWages);
                cmd.Parameters.AddWithValue("@EmployeeBenefits", dbObj.EmployeeBenefits);
                cmd.Parameters.AddWithValue("@Allowances", dbObj.Allowances);
                cmd.Parameters.AddWithValue("@TotalPs", dbObj.TotalPs);
                cmd.Parameters.AddWithValue("@TotalAmountMedicine", dbObj.TotalAmountMedicine);
                cmd.Parameters.AddWithValue("@TotalAmountMedicalSupplies", dbObj.TotalAmountMedicalSupplies);
                cmd.Parameters.AddWithValue("@TotalAmountUtilities", dbObj.TotalAmountUtilities);
                cmd.Parameters.AddWithValue("@TotalAmountNonMedicalservice", dbObj.TotalAmountNonMedicalservice);
                cmd.Parameters.AddWithValue("@TotalMooe", dbObj.TotalMooe);
                cmd.Parameters.AddWithValue("@AmountInfrastructure", dbObj.AmountInfrastructure);
                cmd.Parameters.AddWithValue("@AmountEquipment", dbObj.AmountEquipment);
                cmd.Parameters.AddWithValue("@TotalCo", dbObj.TotalCo);
                cmd.Parameters.AddWithValue("@GrandTotal", dbObj.GrandTotal);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@TransactionDateTime", dbObj.TransactionDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // @Id is used only in the WHERE clause; it selects the row and is never written.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);

                // The affected-row count is not checked. If no row matched, no error is raised and
                // the method still returns dbObj.Id.
                int rowAffected = cmd.ExecuteNonQuery();
                conn.Close();

                // The returned Id is the one the caller passed in, not a value read back from the
                // database.
                return dbObj.Id;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*==== GET ALL GEN CLASS LIST ======*/
        public IEnumerable<GeneralClassificationDbModel> GetGeneralClassificationList()
        {
            // Loads every general classification row that has a HfHudCode, one model per row.
            try
            {
                // Stays null when the query yields no rows, so callers receive null rather than an
                // empty sequence.
                List<GeneralClassificationDbModel> mList = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                // SELECT * means the columns are read by name below. Reordering table columns does
                // not break the mapping, but renaming or removing one does.
                sb.Append("SELECT * FROM REPORTS..tbDohGeneralClassification ");
                sb.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);


                // The reader is disposed at the end of this block, before conn.Close below runs.
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        mList = new List<GeneralClassificationDbModel>();

                        // For example, three matching rows give a list of three models in the
                        // order the server returns them; with no ORDER BY, that order is not
                        // fixed.
                        while (reader.Read())
                        {
                            // Text columns go through the indexer and ToString, so a NULL becomes
                            // an empty string. The GetDateTime, GetBoolean and GetInt32 columns
                            // throw on NULL, so they must hold values. When no exact match exists,
                            // the reader matches column names case-insensitively, which is how
                            // ServicecapabilityCode here finds the ServiceCapabilityCode column
                            // named in the insert.
                            mList.Add(new GeneralClassificationDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ServicecapabilityCode = reader["ServicecapabilityCode"].ToString(),
                                GeneralCode = reader["GeneralCode"].ToString(),
                                SpecialtyCode = reader["SpecialtyCode"].ToString(),
                                SpecialtySpecify = reader["SpecialtySpecify"].ToString(),
                                TraumaCapabilityCode = reader["TraumaCapabilityCode"].ToString(),
                                NatureOfOwnershipCode = reader["NatureOfOwnershipCode"].ToString(),
                                GovernmentCode = reader["GovernmentCode"].ToString(),
                                NationalCode = reader["NationalCode"].ToString(),
                                LocalCode = reader["LocalCode"].ToString(),
                                PrivateCode = reader["PrivateCode"].ToString(),
                                OwnershipOthers = reader["OwnershipOthers"].ToString(),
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

                return mList;

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*===== GET GEN CLASS LIST BY YEAR ======*/
        public IEnumerable<GeneralClassificationDbModel> GetGeneralClassificationListByYear(string year)
        {
            // Uses the same mapping as the full list, restricted to rows whose ReportingYear
            // equals year.
            try
            {
                List<GeneralClassificationDbModel> mList = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohGeneralClassification ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                // A null year is sent as an empty string. That matches only rows whose
                // ReportingYear is empty and avoids an unsupplied-parameter error.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Created only when rows exist; a year with no stored rows makes the
                        // method return null.
                        mList = new List<GeneralClassificationDbModel>();

                        while (reader.Read())
                        {
                            mList.Add(new GeneralClassificationDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ServicecapabilityCode = reader["ServicecapabilityCode"].ToString(),
                                GeneralCode = reader["GeneralCode"].ToString(),
                                SpecialtyCode = reader["SpecialtyCode"].ToString(),
                                SpecialtySpecify = reader["SpecialtySpecify"].ToString(),
                                TraumaCapabilityCode = reader["TraumaCapabilityCode"].ToString(),
                                NatureOfOwnershipCode = reader["NatureOfOwnershipCode"].ToString(),
                                GovernmentCode = reader["GovernmentCode"].ToString(),
                                NationalCode = reader["NationalCode"].ToString(),
                                LocalCode = reader["LocalCode"].ToString(),
                                PrivateCode = reader["PrivateCode"].ToString(),
                                OwnershipOthers = reader["OwnershipOthers"].ToString(),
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

                return mList;

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*===== ADD GENERAL CLASSIFICATION =======*/
        public int AddGeneralClassification(GeneralClassificationDbModel dbObj)
        {
            // Inserts one general classification row and returns its generated Id, using the same
            // INSERT plus SELECT SCOPE_IDENTITY batch as AddExpenses.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO REPORTS..tbDohGeneralClassification ");
                // The column list is split over two Append calls; the trailing comma and space
                // keep the joined SQL valid.
                sb.Append("(HfHudCode, ServiceCapabilityCode, GeneralCode, SpecialtyCode, SpecialtySpecify, TraumaCapabilityCode, NatureOfOwnershipCode, GovernmentCode, NationalCode, LocalCode, PrivateCode, ");
                sb.Append("OwnershipOthers, ReportingYear, ReportedDateTime, Draft, DraftDateTime, Version, InsertDateTime) ");
                sb.Append("VALUES ");
                sb.Append("(@HfHudCode, @ServiceCapabilityCode, @GeneralCode, @SpecialtyCode, @SpecialtySpecify, @TraumaCapabilityCode, @NatureOfOwnershipCode, @GovernmentCode, @NationalCode, @LocalCode, @PrivateCode, ");
                sb.Append("@OwnershipOthers, @ReportingYear, @ReportedDateTime, @Draft, @DraftDateTime, @Version, @InsertDateTime) ");
                sb.Append("SELECT SCOPE_IDENTITY();");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);

                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                // The model property ServicecapabilityCode feeds the @ServiceCapabilityCode
                // parameter. Parameter names are matched to the SQL text, not to property names.
                cmd.Parameters.AddWithValue("@ServiceCapabilityCode", dbObj.ServicecapabilityCode);
                cmd.Parameters.AddWithValue("@GeneralCode", dbObj.GeneralCode);
                cmd.Parameters.AddWithValue("@SpecialtyCode", dbObj.SpecialtyCode);
                cmd.Parameters.AddWithValue("@SpecialtySpecify", dbObj.SpecialtySpecify);
                cmd.Parameters.AddWithValue("@TraumaCapabilityCode", dbObj.TraumaCapabilityCode);
                cmd.Parameters.AddWithValue("@NatureOfOwnershipCode", dbObj.NatureOfOwnershipCode);
                cmd.Parameters.AddWithValue("@GovernmentCode", dbObj.GovernmentCode);
                cmd.Parameters.AddWithValue("@NationalCode", dbObj.NationalCode);
                cmd.Parameters.AddWithValue("@LocalCode", dbObj.LocalCode);
                cmd.Parameters.AddWithValue("@PrivateCode", dbObj.PrivateCode);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                // OwnershipOthers and ReportingYear are added in the opposite order to the column
                // list, which has no effect because binding is by name.
                cmd.Parameters.AddWithValue("@OwnershipOthers", dbObj.OwnershipOthers);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);

                object result = cmd.ExecuteScalar();
                conn.Close();

                // Converts the numeric identity through its string form, as in AddExpenses.
                return Int32.Parse(result.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*=== UPDATE GENERAL CLASSIFICATION ====*/
        public int UpdateGeneralClassification(GeneralClassificationDbModel dbObj)
        {
            // Overwrites every column of the general classification row that has Id dbObj.Id and a
            // non-null HfHudCode. It returns dbObj.Id even when no row matched.
            try
            {
                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("UPDATE REPORTS..tbDohGeneralClassification ");
                sb.Append(string.Format("SET HfHudCode = @HfHudCode,"));
                sb.Append(string.Format("ServiceCapabilityCode = @ServiceCapabilityCode,"));
                sb.Append(string.Format("GeneralCode = @GeneralCode,"));
                sb.Append(string.Format("SpecialtyCode = @SpecialtyCode,"));
                sb.Append(string.Format("SpecialtySpecify = @SpecialtySpecify,"));
                sb.Append(string.Format("TraumaCapabilityCode = @TraumaCapabilityCode,"));
                sb.Append(string.Format("NatureOfOwnershipCode = @NatureOfOwnershipCode,"));
                sb.Append(string.Format("GovernmentCode = @GovernmentCode,"));
                sb.Append(string.Format("NationalCode = @NationalCode,"));
                sb.Append(string.Format("LocalCode = @LocalCode,"));
                sb.Append(string.Format("PrivateCode = @PrivateCode,"));
                sb.Append(string.Format("OwnershipOthers = @OwnershipOthers, "));
                sb.Append(string.Format("ReportingYear = @ReportingYear,"));
                sb.Append(string.Format("ReportedDateTime = @ReportedDateTime, "));
                sb.Append(string.Format("Draft = @Draft, "));
                sb.Append(string.Format("DraftDateTime = @DraftDateTime, "));
                sb.Append(string.Format("Version = @Version, "));
                sb.Append(string.Format("InsertDateTime = @InsertDateTime "));
                // Uses the same row selection rule as the expense update: the Id must match and
                // HfHudCode must not be null.
                sb.Append(string.Format("WHERE HfHudCode IS NOT NULL AND Id = @Id"));

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);

                cmd.Parameters.AddWithValue("@HfHudCode", dbObj.HfHudCode);
                cmd.Parameters.AddWithValue("@ServiceCapabilityCode", dbObj.ServicecapabilityCode);
                cmd.Parameters.AddWithValue("@GeneralCode", dbObj.GeneralCode);
                cmd.Parameters.AddWithValue("@SpecialtyCode", dbObj.SpecialtyCode);
                cmd.Parameters.AddWithValue("@SpecialtySpecify", dbObj.SpecialtySpecify);
                cmd.Parameters.AddWithValue("@TraumaCapabilityCode", dbObj.TraumaCapabilityCode);
                cmd.Parameters.AddWithValue("@NatureOfOwnershipCode", dbObj.NatureOfOwnershipCode);
                cmd.Parameters.AddWithValue("@GovernmentCode", dbObj.GovernmentCode);
                cmd.Parameters.AddWithValue("@NationalCode", dbObj.NationalCode);
                cmd.Parameters.AddWithValue("@LocalCode", dbObj.LocalCode);
                cmd.Parameters.AddWithValue("@PrivateCode", dbObj.PrivateCode);
                cmd.Parameters.AddWithValue("@ReportingYear", dbObj.ReportingYear);
                cmd.Parameters.AddWithValue("@OwnershipOthers", dbObj.OwnershipOthers);
                cmd.Parameters.AddWithValue("@ReportedDateTime", dbObj.ReportedDateTime);
                cmd.Parameters.AddWithValue("@Draft", dbObj.Draft);
                cmd.Parameters.AddWithValue("@DraftDateTime", dbObj.DraftDateTime);
                cmd.Parameters.AddWithValue("@Version", dbObj.Version);
                cmd.Parameters.AddWithValue("@InsertDateTime", dbObj.InsertDateTime);
                // The last parameter is used only by the WHERE clause.
                cmd.Parameters.AddWithValue("@Id", dbObj.Id);

                int rowAffected = cmd.ExecuteNonQuery();
                conn.Close();

                return dbObj.Id;
            }
            catch (Exception e)
            {
                throw e;
            }
        }




        public GeneralClassificationDbModel GetGenClassificationById(int id)
        {
            // Returns the single classification row with the given Id, or null when no row has
            // that Id and a non-null HfHudCode.
            try
            {
                GeneralClassificationDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohGeneralClassification ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND Id = @Id");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                cmd.Parameters.AddWithValue("@Id", id);


                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // HasRows is false when nothing matches, which leaves dbObj null.
                    if (reader.HasRows)
                    {

                        // Only the first row is read; Id is expected to identify at most one row.
                        if (reader.Read())
                        {
                            dbObj = new GeneralClassificationDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ServicecapabilityCode = reader["ServicecapabilityCode"].ToString(),
                                GeneralCode = reader["GeneralCode"].ToString(),
                                SpecialtyCode = reader["SpecialtyCode"].ToString(),
                                SpecialtySpecify = reader["SpecialtySpecify"].ToString(),
                                TraumaCapabilityCode = reader["TraumaCapabilityCode"].ToString(),
                                NatureOfOwnershipCode = reader["NatureOfOwnershipCode"].ToString(),
                                GovernmentCode = reader["GovernmentCode"].ToString(),
                                NationalCode = reader["NationalCode"].ToString(),
                                LocalCode = reader["LocalCode"].ToString(),
                                PrivateCode = reader["PrivateCode"].ToString(),
                                OwnershipOthers = reader["OwnershipOthers"].ToString(),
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

                return dbObj;

            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /*==== GET GENERAL CLASSIFICATION BY YEAR ====*/
        public GeneralClassificationDbModel GetGenClassificationByYear(string year)
        {
            // Returns the first classification row for the year. Unlike GetGenClassificationById,
            // a miss returns a new default model rather than null, so a null check cannot detect
            // absence.
            try
            {
                // This default object is what comes back when no row matches.
                GeneralClassificationDbModel dbObj = new GeneralClassificationDbModel();

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohGeneralClassification ");
                sb.Append("WHERE HfHudCode IS NOT NULL AND ReportingYear = @ReportingYear");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);


                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {


                        // If several rows share the same year, only the first one the server
                        // returns is mapped. Without an ORDER BY, which row that is is not fixed.
                        if (reader.Read())
                        {
                            dbObj = new GeneralClassificationDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                ServicecapabilityCode = reader["ServicecapabilityCode"].ToString(),
                                GeneralCode = reader["GeneralCode"].ToString(),
                                SpecialtyCode = reader["SpecialtyCode"].ToString(),
                                SpecialtySpecify = reader["SpecialtySpecify"].ToString(),
                                TraumaCapabilityCode = reader["TraumaCapabilityCode"].ToString(),
                                NatureOfOwnershipCode = reader["NatureOfOwnershipCode"].ToString(),
                                GovernmentCode = reader["GovernmentCode"].ToString(),
                                NationalCode = reader["NationalCode"].ToString(),
                                LocalCode = reader["LocalCode"].ToString(),
                                PrivateCode = reader["PrivateCode"].ToString(),
                                OwnershipOthers = reader["OwnershipOthers"].ToString(),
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

                return dbObj;

            }
            catch (Exception e)
            {
                throw e;
            }
        }




        /// <summary>
        /// Assigns neither field, so both keep whatever value their declarations give them.
        /// </summary>
        public LocalDbData()
        {

        }

        /// <summary>
        /// connectionString is used for every SqlConnection. A fetchDataSource exactly equal to
        /// "SP" (the comparison is case-sensitive) makes GetEmrGenClassificationByYear call a
        /// stored procedure; any other value, including null, makes it read the table.
        /// </summary>
        public LocalDbData(string connectionString, string fetchDataSource)
        {
            _fetchDataSource = fetchDataSource;
            _connectionString = connectionString;
        }


        /*==== GET EMR GEN CLASSIFICATION BY YEAR ====*/
        public GeneralClassificationDbModel GetEmrGenClassificationByYear(string year)
        {
            // Reads one classification summary for the year, either from a stored procedure or
            // from table rows with a null HfHudCode. It returns null when nothing comes back.
            try
            {
                GeneralClassificationDbModel dbObj = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();

                // retrieve data from stored procedure
                if (_fetchDataSource == "SP")
                {
                    // A procedure name that is the first statement of a batch runs without EXEC.
                    // @ReportingYear is passed as its first positional argument, bound from the
                    // parameter added below.
                    sb.Append("REPORTS..sp_Doh_Chapter1 @ReportingYear");
                }
                else
                {
                    sb.Append("SELECT * FROM REPORTS..tbDohGeneralClassification ");
                    // IS NULL here is the reverse of the other queries: only rows with no
                    // HfHudCode are read.
                    sb.Append("WHERE HfHudCode IS NULL AND ReportingYear = @ReportingYear");
                }

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);
                // A null year again becomes an empty string, for both branches.
                cmd.Parameters.AddWithValue("@ReportingYear", year ?? string.Empty);

                // Sets 600 seconds, or ten minutes, in place of the 30-second default; the setting
                // applies to both branches.
                cmd.CommandTimeout = 600;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {

                        // Only the first row of the first result set is mapped. The procedure's
                        // output must therefore include every column named below, or the indexer
                        // throws IndexOutOfRangeException.
                        if (reader.Read())
                        {
                            // Id, HfHudCode, the date fields, Draft and Version are not read, so
                            // they keep the model's defaults. The two branches need only share
                            // these twelve columns.
                            dbObj = new GeneralClassificationDbModel()
                            {
                                ServicecapabilityCode = reader["ServicecapabilityCode"].ToString(),
                                GeneralCode = reader["GeneralCode"].ToString(),
                                SpecialtyCode = reader["SpecialtyCode"].ToString(),
                                SpecialtySpecify = reader["SpecialtySpecify"].ToString(),
                                TraumaCapabilityCode = reader["TraumaCapabilityCode"].ToString(),
                                NatureOfOwnershipCode = reader["NatureOfOwnershipCode"].ToString(),
                                GovernmentCode = reader["GovernmentCode"].ToString(),
                                NationalCode = reader["NationalCode"].ToString(),
                                LocalCode = reader["LocalCode"].ToString(),
                                PrivateCode = reader["PrivateCode"].ToString(),
                                OwnershipOthers = reader["OwnershipOthers"].ToString(),
                                ReportingYear = reader["ReportingYear"].ToString()
                            };
                        }
                    }
                }

                conn.Close();
                sb = null;

                return dbObj;

            }
            catch (Exception e)
            {
                throw e;
            }
        }



        public IEnumerable<OperationsDeathsDbModel> GetOperationsDeathsList()
        {
            // Loads every operations/deaths row with a HfHudCode, or returns null when there are
            // none.
            try
            {
                List<OperationsDeathsDbModel> mList = null;

                using SqlConnection conn = new SqlConnection(_connectionString);

                conn.Open();

                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT * FROM REPORTS..tbDohOperationsDeaths ");
                sb.Append("WHERE HfHudCode IS NOT NULL");

                SqlCommand cmd = new SqlCommand(sb.ToString(), conn);


                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Created only once rows are known to exist, which keeps the null-on-empty
                        // result.
                        mList = new List<OperationsDeathsDbModel>();

                        while (reader.Read())
                        {
                            // The counts and rates are read with GetString, so those columns must
                            // be character columns holding values. A NULL or a numeric column type
                            // makes the read throw, which aborts the whole list.
                            mList.Add(new OperationsDeathsDbModel()
                            {
                                Id = reader.GetInt32(reader.GetOrdinal("Id")),
                                HfHudCode = reader["HfHudCode"].ToString(),
                                TotalDeaths = reader.GetString(reader.GetOrdinal("TotalDeaths")),
                                TotalDeaths48Down = reader.GetString(reader.GetOrdinal("TotalDeaths48Down")),
                                TotalDeaths48Up = reader.GetString(reader.GetOrdinal("TotalDeaths48Up")),
                                TotalErDeaths = reader.GetString(reader.GetOrdinal("TotalerDeaths")),
                                TotalDoa = reader.GetString(reader.GetOrdinal("TotalDoa")),
                                TotalStillBirths = reader.GetString(reader.GetOrdinal("TotalStillBirths")),
                                TotalNeonatalDeaths = reader.GetString(reader.GetOrdinal("TotalNeonatalDeaths")),
                                TotalMaternalDeaths = reader.GetString(reader.GetOrdinal("TotalMaternalDeaths")),
                                TotalDeathsNewborn = reader.GetString(reader.GetOrdinal("TotalDeathsNewborn")),
                                TotalDischargeDeaths = reader.GetString(reader.GetOrdinal("TotalDischargeDeaths")),
                                GrossDeathRate = reader.GetString(reader.GetOrdinal("GrossDeathRate")),
                                NdrNumerator = reader.GetString(reader.GetOrdinal("NdrNumerator")),
                                NdrDenominator = reader.GetString(reader.GetOrdinal("NdrDenominator")),
                                NetDeathRate = reader.GetString(reader.GetOrdinal("NetDeathRate")),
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
                sb = null;

                return mList;

            }
            catch (Exception e)
            {
                throw e;
            }
        }



    }
}
