/*
 * Runs the section job from SectionTests for five operations report tables. Three of them also
 * pass a by-key getter: by icd10code for mortality, and by operation code for major and minor
 * operations. The deaths and infection tables pass none, so for them that read and its after-drop
 * failure are skipped.
 */
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class OperationsTests : SectionTests
    {
        [Fact]
        public void Deaths() => SectionJob<OperationsDeathsDbModel>("tbDohOperationsDeaths",
            (db, e) => db.AddOperationsDeaths(e), (db, e) => db.UpdateOperationsDeaths(e),
            db => db.GetOperationsDeathsList(), (db, y) => db.GetOperationsDeathsListByYear(y),
            (db, id) => db.GetOperationsDeathsById(id), (db, y) => db.GetOperationsDeathsByYear(y),
            (db, y) => db.GetEmrOperationsDeathsByYear(y));

        [Fact]
        public void MortalityByDisease() => SectionJob<OperationsMortalityDeathsDbModel>("tbDohOperationsMortalityDeaths",
            (db, e) => db.AddOperationsMortalityDeaths(e), (db, e) => db.UpdateOperationsMortalityDeaths(e),
            db => db.GetOperationsMortalityDeathsList(), (db, y) => db.GetOperationsMortalityDeathsListByYear(y),
            (db, id) => db.GetOperationsMortalityDeathsById(id), (db, y) => db.GetOperationsMortalityDeathsByYear(y),
            (db, y) => db.GetEmrOperationsMortalityDeathsListByYear(y), (db, e) => db.GetOperationsMortalityDeathsByIcdCode(e.icd10code, e.ReportingYear));

        /// <summary>
        /// The EMR read here goes by year rather than list by year. EmrFigures takes a single model
        /// as is, or the one row of a list.
        /// </summary>
        [Fact]
        public void HealthCareAssociatedInfections() => SectionJob<OperationsHAIDbModel>("tbDohOperationsHAI",
            (db, e) => db.AddOperationsHAI(e), (db, e) => db.UpdateOperationsHAI(e),
            db => db.GetOperationsHAIList(), (db, y) => db.GetOperationsHAIListByYear(y),
            (db, id) => db.GetOperationsHAIById(id), (db, y) => db.GetOperationsHAIByYear(y),
            (db, y) => db.GetEmrOperationsHAIByYear(y));

        // The by-code getters match the code's end.
        [Fact]
        public void MajorOperations() => SectionJob<OperationsMajorOptDbModel>("tbDohOperationsMajorOpt",
            (db, e) => db.AddOperationsMajorOpt(e), (db, e) => db.UpdateOperationsMajorOpt(e),
            db => db.GetOperationsMajorOptList(), (db, y) => db.GetOperationsMajorOptListByYear(y),
            (db, id) => db.GetOperationsMajorOptById(id), (db, y) => db.GetOperationsMajorOptByYear(y),
            (db, y) => db.GetEmrOperationsMajorOptListByYear(y), (db, e) => db.GetOperationsMajorOptByOperCode(e.OperationCode.Substring(4), e.ReportingYear));

        /// <summary>
        /// Substring(4) drops the first four characters, so a filled OperationCode of
        /// "OperationCode-a" becomes "ationCode-a". The getter must still find the row from that
        /// tail. A code shorter than four characters would make Substring throw before the getter
        /// runs.
        /// </summary>
        [Fact]
        public void MinorOperations() => SectionJob<OperationsMinorOptDbModel>("tbDohOperationsMinorOpt",
            (db, e) => db.AddOperationsMinorOpt(e), (db, e) => db.UpdateOperationsMinorOpt(e),
            db => db.GetOperationsMinorOptList(), (db, y) => db.GetOperationsMinorOptListByYear(y),
            (db, id) => db.GetOperationsMinorOptById(id), (db, y) => db.GetOperationsMinorOptByYear(y),
            (db, y) => db.GetEmrOperationsMinorOptListByYear(y), (db, e) => db.GetOperationsMinorOptByOperCode(e.OperationCode.Substring(4), e.ReportingYear));
    }
}
