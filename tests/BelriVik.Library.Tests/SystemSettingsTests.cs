/*
 * Checks that system settings start empty, are saved and read back, and are replaced by a later
 * save. The same calls, made through a LocalDbData built on OneConnection, then go to
 * EachFailsWithTheDatabaseError with the settings table name.
 */
using BelriVik.Library.DbQuery;
using BelriVik.Library.Models;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class SystemSettingsTests : StandInDatabase
    {
        [Fact]
        public void SavedSettingsAreReadBackAndChanged()
        {
            var db = new LocalDbData(ConnectionString, "TABLE");
            // Nothing has been saved yet, so the read returns null rather than an empty settings
            // object.
            Assert.Null(db.GetSystemSettings());

            Assert.True(db.SaveSystemSettings(true, new SystemSettingsDbModel { HfHudCode = "DOH000000000001234", IsDemoMode = true }));
            var saved = db.GetSystemSettings();
            Assert.Equal("DOH000000000001234", saved.HfHudCode);
            Assert.True(saved.IsDemoMode);
            Assert.Equal("", saved.Key);

            // The second save passes false and new values, and the read that follows returns only
            // the new values.
            Assert.True(db.SaveSystemSettings(false, new SystemSettingsDbModel { HfHudCode = "DOH000000000005678", IsDemoMode = false }));
            var changed = db.GetSystemSettings();
            Assert.Equal("DOH000000000005678", changed.HfHudCode);
            Assert.False(changed.IsDemoMode);

            var one = new LocalDbData(OneConnection, "TABLE");
            EachFailsWithTheDatabaseError("REPORTS..tbDohSystemSettings", () => one.GetSystemSettings(),
                () => one.SaveSystemSettings(true, changed), () => one.SaveSystemSettings(false, changed));
        }
    }
}
