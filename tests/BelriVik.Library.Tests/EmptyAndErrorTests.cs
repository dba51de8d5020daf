/*
 * Checks how LocalDbData answers when no report rows have been saved and when the database raises
 * an error.
 */
using System.Data.SqlClient;
using BelriVik.Library.DbQuery;
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class EmptyAndErrorTests : StandInDatabase
    {
        [Fact]
        public void NothingFoundGivesNullOrAnEmptyModelAsEachGetterDoes()
        {
            // With nothing saved, the list, by-id and EMR getters give null, while the by-year and
            // by-key getters give a model whose Id is 0.
            var db = new LocalDbData(ConnectionString, "SP");
            Assert.Null(db.GetBedCapacityList());
            Assert.Null(db.GetBedCapacityListByYear("2025"));
            Assert.Null(db.GetBedCapacityId(1));
            Assert.Null(db.GetEmrBedCapacityByYear("2025"));
            Assert.Null(db.GetEmrQualityManagementListByYear("2025"));
            Assert.Equal(0, db.GetBedCapacityByYear("2025").Id);
            Assert.Equal(0, db.GetQualityManagementByQMgmtType("1", "2025").Id);
            Assert.Equal(0, db.GetSubmittedReportByYear("2025").Id);
        }

        [Fact]
        public void DatabaseErrorReachesTheCallerAndTheNextCallWorks()
        {
            var db = new LocalDbData(ConnectionString, "TABLE");
            var beds = Model.Filled<BedCapacityDbModel>("DOH000000000001234", "2025");
            beds.BedOccupancyRate = null;
            // A null BedOccupancyRate makes the insert fail with error 8178. The same LocalDbData
            // then saves the row once the rate is set, so the failed call did not block the next
            // one.
            Assert.Equal(8178, Assert.Throws<SqlException>(() => db.AddBedCapacity(beds)).Number);
            beds.BedOccupancyRate = "75";
            Assert.True(db.AddBedCapacity(beds) > 0);
        }
    }
}
