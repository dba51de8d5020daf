/*
 * Runs the section job from SectionTests for two staffing tables and for the expense and revenue
 * tables. Both staffing facts pass by-key getters: one by profession designation, and the others
 * table by parent and profession designation, each with the year. Expenses and Revenues pass none.
 */
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class StaffingAndFinanceTests : SectionTests
    {
        [Fact]
        public void StaffingPattern() => SectionJob<StaffingPatternDbModel>("tbDohStaffingPattern",
            (db, e) => db.AddStaffingPattern(e), (db, e) => db.UpdateStaffingPattern(e),
            db => db.GetStaffingPatternList(), (db, y) => db.GetStaffingPatternListByYear(y),
            (db, id) => db.GetStaffingPatternById(id), (db, y) => db.GetStaffingPatternByYear(y),
            (db, y) => db.GetEmrStaffingPatternListByYear(y), (db, e) => db.GetStaffingPatternByProfession(e.ProfessionDesignation, e.ReportingYear));

        /// <summary>
        /// The getter takes both Parent and ProfessionDesignation from the saved entry along with
        /// ReportingYear, and it must return that entry.
        /// </summary>
        [Fact]
        public void StaffingPatternOthers() => SectionJob<StaffingPatternOthersDbModel>("tbDohStaffingPatternOthers",
            (db, e) => db.AddStaffingPatternOthers(e), (db, e) => db.UpdateStaffingPatternOthers(e),
            db => db.GetStaffingPatternOthersList(), (db, y) => db.GetStaffingPatternOthersListByYear(y),
            (db, id) => db.GetStaffingPatternOthersById(id), (db, y) => db.GetStaffingPatternOthersByYear(y),
            (db, y) => db.GetEmrStaffingPatternOthersListByYear(y), (db, e) => db.GetStaffingPatternOthersByParentPosition(e.Parent, e.ProfessionDesignation, e.ReportingYear));

        /// <summary>
        /// The EMR figures are read by year. The job checks each string field returned against the
        /// EMR row, which was inserted with plain SQL and no HfHudCode.
        /// </summary>
        [Fact]
        public void Expenses() => SectionJob<ExpensesDbModel>("tbDohExpenses",
            (db, e) => db.AddExpenses(e), (db, e) => db.UpdateExpenses(e),
            db => db.GetExpensesList(), (db, y) => db.GetExpensesListByYear(y),
            (db, id) => db.GetExpensesById(id), (db, y) => db.GetExpensesByYear(y),
            (db, y) => db.GetEmrExpensesByYear(y));

        [Fact]
        public void Revenues() => SectionJob<RevenuesDbModel>("tbDohRevenues",
            (db, e) => db.AddRevenues(e), (db, e) => db.UpdateRevenues(e),
            db => db.GetRevenuesList(), (db, y) => db.GetRevenuesListByYear(y),
            (db, id) => db.GetRevenuesById(id), (db, y) => db.GetRevenuesByYear(y),
            (db, y) => db.GetEmrRevenuesByYear(y));
    }
}
