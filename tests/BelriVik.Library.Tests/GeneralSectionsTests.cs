/*
 * Runs the section job from SectionTests for four general report tables, each with its add,
 * update, list, list-by-year, by-id, by-year and EMR calls. Only QualityManagement passes a by-key
 * getter. The other three leave it null, so that read is neither checked against the entry nor
 * expected to fail after the table is dropped.
 */
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class GeneralSectionsTests : SectionTests
    {
        [Fact]
        public void GeneralClassification() => SectionJob<GeneralClassificationDbModel>("tbDohGeneralClassification",
            (db, e) => db.AddGeneralClassification(e), (db, e) => db.UpdateGeneralClassification(e),
            db => db.GetGeneralClassificationList(), (db, y) => db.GetGeneralClassificationListByYear(y),
            (db, id) => db.GetGenClassificationById(id), (db, y) => db.GetGenClassificationByYear(y),
            (db, y) => db.GetEmrGenClassificationByYear(y));

        /// <summary>
        /// The key is QualityMgmtType with the year. EmptyAndErrorTests expects this same getter to
        /// return a model with Id 0 when no row matches.
        /// </summary>
        [Fact]
        public void QualityManagement() => SectionJob<QualityManagementDbModel>("tbDohQualityManagement",
            (db, e) => db.AddQualityManagement(e), (db, e) => db.UpdateQualityManagement(e),
            db => db.GetQualityManagementList(), (db, y) => db.GetQualityManagementListByYear(y),
            (db, id) => db.GetQualityManagementById(id), (db, y) => db.GetQualityManagementByYear(y),
            (db, y) => db.GetEmrQualityManagementListByYear(y), (db, e) => db.GetQualityManagementByQMgmtType(e.QualityMgmtType, e.ReportingYear));

        /// <summary>
        /// The by-id getter here is GetBedCapacityId, without "By", and SummaryOfPatients below
        /// uses GetSummaryOfPatientsId the same way.
        /// </summary>
        [Fact]
        public void BedCapacity() => SectionJob<BedCapacityDbModel>("tbDohBedCapacity",
            (db, e) => db.AddBedCapacity(e), (db, e) => db.UpdateBedCapacity(e),
            db => db.GetBedCapacityList(), (db, y) => db.GetBedCapacityListByYear(y),
            (db, id) => db.GetBedCapacityId(id), (db, y) => db.GetBedCapacityByYear(y),
            (db, y) => db.GetEmrBedCapacityByYear(y));

        [Fact]
        public void SummaryOfPatients() => SectionJob<SummaryOfPatientsDbModel>("tbDohSummaryOfPatients",
            (db, e) => db.AddSummaryOfPatients(e), (db, e) => db.UpdateSummaryOfPatients(e),
            db => db.GetSummaryOfPatientsList(), (db, y) => db.GetSummaryOfPatientsListByYear(y),
            (db, id) => db.GetSummaryOfPatientsId(id), (db, y) => db.GetSummaryOfPatientsByYear(y),
            (db, y) => db.GetEmrSummaryOfPatientsByYear(y));
    }
}
