/*
 * Tests remembered logins, the signed-in employee lookup, submitted reports and the yearly report
 * list. Each fact writes rows through LocalDbData or raw SQL, reads them back and compares them.
 * It then passes the same calls, made on a LocalDbData built from OneConnection, to
 * EachFailsWithTheDatabaseError with a table name.
 */
using System.Linq;
using BelriVik.Library.DbQuery;
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class UserAndReportTests : StandInDatabase
    {
        readonly LocalDbData _db;

        /// <summary>
        /// xUnit creates a new instance for each fact, so every test gets its own LocalDbData.
        /// </summary>
        public UserAndReportTests() => _db = new LocalDbData(ConnectionString, "TABLE");

        [Fact]
        public void RememberedLoginIsFoundChangedAndForgotten()
        {
            int id = _db.AddRememberUser(new RememberUserDbModel { EmployeeCode = "E001", Username = "jdelacruz", Password = "secret" });
            var remembered = _db.GetRememberUserByEmpCode("E001");
            Assert.Equal((id, "E001", "jdelacruz", "secret"), (remembered.Id, remembered.EmployeeCode, remembered.Username, remembered.Password));

            // UpdateRememberUser is expected to return the same Id that AddRememberUser produced.
            Assert.Equal(id, _db.UpdateRememberUser(new RememberUserDbModel { Id = id, EmployeeCode = "E001", Username = "juan", Password = "changed" }));
            var changed = _db.GetRememberUserByEmpCode("E001");
            Assert.Equal(("juan", "changed"), (changed.Username, changed.Password));

            // Deleting by employee code removes the single stored login, so the count is 1 and the
            // next lookup is null.
            Assert.Equal(1, _db.DeleteRememberUser("E001"));
            Assert.Null(_db.GetRememberUserByEmpCode("E001"));

            var one = new LocalDbData(OneConnection, "TABLE");
            EachFailsWithTheDatabaseError("REPORTS..tbDohRememberUser", () => one.AddRememberUser(changed), () => one.UpdateRememberUser(changed),
                () => one.GetRememberUserByEmpCode("E001"), () => one.DeleteRememberUser("E001"));
        }

        [Fact]
        public void SignedInEmployeeIsLookedUpWithDepartmentAndSection()
        {
            Sql("INSERT INTO PASSWORD..tbPasswordDepartment (DepartmentId, Department) VALUES ('D1', 'Medical Records'), ('D2', 'Billing')");
            Sql("INSERT INTO PASSWORD..tbPasswordMain (EmployeeId, LastName, FirstName, MiddleName, Position, DepartmentID, OriginalDepartment) " +
                "VALUES ('E001', 'Dela Cruz', 'Juan', 'Santos', 'Clerk', 'D1', 'D2')");

            // EmployeeName is expected as last name, a comma, then first and middle name, so Dela
            // Cruz, Juan and Santos give "Dela Cruz, Juan Santos". Department comes from
            // DepartmentID D1 and Section from OriginalDepartment D2.
            var user = _db.GetUserAccountInfo("E001", "D1");
            Assert.Equal(("E001", "Dela Cruz, Juan Santos", "Clerk", "Medical Records", "Billing"),
                (user.EmployeeCode, user.EmployeeName, user.Position, user.Department, user.Section));
            // An unknown employee code yields null, not an empty account.
            Assert.Null(_db.GetUserAccountInfo("E999", "D1"));

            var one = new LocalDbData(OneConnection, "TABLE");
            EachFailsWithTheDatabaseError("PASSWORD..tbPasswordMain", () => one.GetUserAccountInfo("E001", "D1"), () => one.GetUserAccountInfo("E001", "D1"));
        }

        [Fact]
        public void SubmittedReportIsReadBackByYear()
        {
            var report = Model.Filled<SubmittedReportDbModel>("DOH000000000001234", "2025");
            Assert.True(_db.AddSubmittedReports(report) > 0);
            Model.Same(report, _db.GetSubmittedReportByYear("2025"));

            var one = new LocalDbData(OneConnection, "TABLE");
            EachFailsWithTheDatabaseError("REPORTS..tbDohSubmittedReport", () => one.AddSubmittedReports(report), () => one.GetSubmittedReportByYear("2025"));
        }

        [Fact]
        public void YearsReportsListTheSectionsWithEntriesAndTheirStatus()
        {
            var beds = Model.Filled<BedCapacityDbModel>("DOH000000000001234", "2025");
            var patients = Model.Filled<SummaryOfPatientsDbModel>("DOH000000000001234", "2025");
            // With Draft cleared, this section is expected to report Final, while the bed capacity
            // entry reports Draft.
            patients.Draft = false;
            _db.AddBedCapacity(beds);
            _db.AddSummaryOfPatients(patients);
            // This entry is for 2024, so it must not appear in the 2025 list.
            _db.AddGeneralClassification(Model.Filled<GeneralClassificationDbModel>("DOH000000000001234", "2024"));
            // This 2025 row, written straight into the HAI table, is not among the expected list
            // entries.
            Sql("INSERT INTO REPORTS..tbDohOperationsHAI (ReportingYear, Draft) VALUES ('2025', 0)");

            // Sorting by table name makes the comparison independent of the order in which the
            // query returns rows.
            var reports = _db.GetDohReportsListByYear("2025").OrderBy(r => r.Table).ToList();
            Assert.Equal(new[] { "tbDohBedCapacity 2025 Draft", "tbDohSummaryOfPatients 2025 Final" },
                reports.Select(r => $"{r.Table} {r.ReportingYear} {r.ReportingStatus}"));
            Assert.All(reports, r => Assert.False(string.IsNullOrEmpty(r.Description)));
            // A year with no entries yields null rather than an empty list.
            Assert.Null(_db.GetDohReportsListByYear("2023"));

            var one = new LocalDbData(OneConnection, "TABLE");
            EachFailsWithTheDatabaseError("REPORTS..tbDohBedCapacity", () => one.GetDohReportsListByYear("2025"), () => one.GetDohReportsListByYear("2025"));
        }
    }
}
