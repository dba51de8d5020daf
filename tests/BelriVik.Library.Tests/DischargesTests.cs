/*
 * Runs the shared section job from SectionTests once for each discharge-related table, nine facts
 * in all. Each fact names its table and passes lambdas for add, update, full list, list by year,
 * by id, by year and the EMR read. SectionJob then fills models, saves them, reads them back,
 * updates one, reads the EMR figures and finally drops the table. Six facts also pass a by-key
 * getter, which is checked against the saved entry and is expected to fail after the drop. The
 * other three leave it null.
 */
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class DischargesTests : SectionTests
    {
        /// <summary>
        /// The by-key getter takes the entry's TypeOfService and ReportingYear. With tag "a" the
        /// service is "TypeOfService-a" and the year "2025", so the getter must return the saved
        /// entry. The comparison covers only fields that are columns of tbDohDischargesSpecialty.
        /// </summary>
        [Fact]
        public void DischargesByTypeOfService() => SectionJob<DischargesSpecialtyDbModel>("tbDohDischargesSpecialty",
            (db, e) => db.AddDischargesSpecialty(e), (db, e) => db.UpdateDischargesSpecialty(e),
            db => db.GetDischargesSpecialtyList(), (db, y) => db.GetDischargesSpecialtyListByYear(y),
            (db, id) => db.GetDischargesSpecialtyId(id), (db, y) => db.GetDischargesSpecialtyByYear(y),
            (db, y) => db.GetEmrDischargesSpecialtyListByYear(y), (db, e) => db.GetDischargesSpecialtyByTypeOfService(e.TypeOfService, e.ReportingYear));

        /// <summary>
        /// This fact uses the same model type as the one above but a different table. The EMR row
        /// and the saved rows land in tbDohDischargesSpecialtyOthers, and only that table's columns
        /// are compared. The key is OtherTypeOfServiceSpecify with the year.
        /// </summary>
        [Fact]
        public void DischargesByOtherTypeOfService() => SectionJob<DischargesSpecialtyDbModel>("tbDohDischargesSpecialtyOthers",
            (db, e) => db.AddDischargesSpecialtyOthers(e), (db, e) => db.UpdateDischargesSpecialtyOthers(e),
            db => db.GetDischargesSpecialtyOthersList(), (db, y) => db.GetDischargesSpecialtyOthersListByYear(y),
            (db, id) => db.GetDischargesSpecialtyOthersById(id), (db, y) => db.GetDischargesSpecialtyOthersByYear(y),
            (db, y) => db.GetEmrDischargesSpecialtyOthersListByYear(y), (db, e) => db.GetDischargesSpecialtyOthersByOtherType(e.OtherTypeOfServiceSpecify, e.ReportingYear));

        /// <summary>
        /// The key is read from the lowercase icd10code property, as the model names it. For the
        /// saved entry, Filled sets it to "icd10code-a".
        /// </summary>
        [Fact]
        public void DischargesByDisease() => SectionJob<DischargesMorbidityDbModel>("tbDohDischargesMorbidity",
            (db, e) => db.AddDischargesMorbidity(e), (db, e) => db.UpdateDischargesMorbidity(e),
            db => db.GetDischargesMorbidityList(), (db, y) => db.GetDischargesMorbidityListByYear(y),
            (db, id) => db.GetDischargesMorbidityId(id), (db, y) => db.GetDischargesMorbidityByYear(y),
            (db, y) => db.GetEmrDischargesMorbidityListByYear(y), (db, e) => db.GetDischargesMorbidityByIcdCode(e.icd10code, e.ReportingYear));

        /// <summary>
        /// No by-key getter is passed here, so SectionJob skips that read and leaves it out of the
        /// calls expected to fail after the drop. The EMR read may give one model or a list of one,
        /// and EmrFigures accepts either.
        /// </summary>
        [Fact]
        public void NumberOfDeliveries() => SectionJob<DischargesNumberDeliveriesDbModel>("tbDohDischargesNumberDeliveries",
            (db, e) => db.AddDischargesDelivery(e), (db, e) => db.UpdateDischargesDelivery(e),
            db => db.GetDischargesDeliveryList(), (db, y) => db.GetDischargesDeliveryListByYear(y),
            (db, id) => db.GetDischargesDeliveryById(id), (db, y) => db.GetDischargesDeliveryByYear(y),
            (db, y) => db.GetEmrDischargesDeliveryByYear(y));

        [Fact]
        public void OutpatientVisits() => SectionJob<DischargesOPVDbModel>("tbDohDischargesOPV",
            (db, e) => db.AddDischargesOPV(e), (db, e) => db.UpdateDischargesOPV(e),
            db => db.GetDischargesOPVList(), (db, y) => db.GetDischargesOPVListByYear(y),
            (db, id) => db.GetDischargesOPVById(id), (db, y) => db.GetDischargesOPVByYear(y),
            (db, y) => db.GetEmrDischargesOPVByYear(y));

        [Fact]
        public void OpdConsultations() => SectionJob<DischargesOPDDbData>("tbDohDischargesOPD",
            (db, e) => db.AddDischargesOPD(e), (db, e) => db.UpdateDischargesOPD(e),
            db => db.GetDischargesOPDList(), (db, y) => db.GetDischargesOPDListByYear(y),
            (db, id) => db.GetDischargesOPDById(id), (db, y) => db.GetDischargesOPDByYear(y),
            (db, y) => db.GetEmrDischargesOPDListByYear(y), (db, e) => db.GetDischargesOPDByIcdCode(e.Icd10Code, e.ReportingYear));

        [Fact]
        public void ErConsultations() => SectionJob<DischargesERDbModel>("tbDohDischargesER",
            (db, e) => db.AddDischargesER(e), (db, e) => db.UpdateDischargesER(e),
            db => db.GetDischargesERList(), (db, y) => db.GetDischargesERListByYear(y),
            (db, id) => db.GetDischargesERById(id), (db, y) => db.GetDischargesERByYear(y),
            (db, y) => db.GetEmrDischargesERListByYear(y), (db, e) => db.GetDischargesERByIcdCode(e.Icd10Code, e.ReportingYear));

        /// <summary>
        /// Two fields, TestingGroup and Testing, are passed with the year, and the getter needs
        /// both to find the saved row.
        /// </summary>
        [Fact]
        public void ResultsOfTests() => SectionJob<DischargesTestingDbModel>("tbDohDischargesTesting",
            (db, e) => db.AddDischargesTesting(e), (db, e) => db.UpdateDischargesTesting(e),
            db => db.GetDischargesTestingList(), (db, y) => db.GetDischargesTestingListByYear(y),
            (db, id) => db.GetDischargesTestingById(id), (db, y) => db.GetDischargesTestingByYear(y),
            (db, y) => db.GetEmrDischargesTestingListByYear(y), (db, e) => db.GetDischargesTestingByTestGroup(e.TestingGroup, e.Testing, e.ReportingYear));

        [Fact]
        public void EmergencyVisits() => SectionJob<DischargesEVDbModel>("tbDohDischargesEV",
            (db, e) => db.AddDischargesEV(e), (db, e) => db.UpdateDischargesEV(e),
            db => db.GetDischargesEVList(), (db, y) => db.GetDischargesEVListByYear(y),
            (db, id) => db.GetDischargesEVById(id), (db, y) => db.GetDischargesEVByYear(y),
            (db, y) => db.GetEmrDischargesEVByYear(y));
    }
}
