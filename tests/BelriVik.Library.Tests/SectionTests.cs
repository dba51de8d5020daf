using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BelriVik.Library.DbContract;
using BelriVik.Library.DbQuery;
using Xunit;

namespace BelriVik.Library.Tests
{
    /// <summary>A report section job: save the hospital's entry for a year, read it back through each getter,
    /// change it and no other row of the year, read the EMR's figures for the year from the table and from the stored procedure,
    /// and, with the table gone, see each call fail with the database's error and give its connection back.</summary>
    public abstract class SectionTests : StandInDatabase
    {
        /// <summary>
        /// Every saved entry carries this hospital code, while the EMR row has none.
        /// </summary>
        protected const string Hospital = "DOH000000000001234", Year = "2025";

        protected void SectionJob<T>(string table,
            Func<ILocalDbData, T, int> add, Func<ILocalDbData, T, int> update,
            Func<ILocalDbData, IEnumerable<T>> list, Func<ILocalDbData, string, IEnumerable<T>> listByYear,
            Func<ILocalDbData, int, T> byId, Func<ILocalDbData, string, T> byYear,
            Func<ILocalDbData, string, object> emr, Func<ILocalDbData, T, T> byKey = null) where T : new()
        {
            // The columns are read first because they decide which fields the EMR insert and every
            // comparison use. A model field with no column is neither saved nor checked.
            var columns = Columns(table);
            var emrRow = Model.Filled<T>(null, Year, "emr");
            // The EMR row is inserted before the entry and shares its year. Assert.Single below
            // therefore requires the list getters to leave out the row without a hospital code.
            InsertEmrRow(table, columns, emrRow);
            ILocalDbData db = new LocalDbData(ConnectionString, "TABLE");

            var entry = Model.Filled<T>(Hospital, Year);
            int id = add(db, entry);
            Model.Same(entry, Assert.Single(list(db)), columns);
            Model.Same(entry, Assert.Single(listByYear(db, Year)), columns);
            Model.Same(entry, byId(db, id), columns);
            Model.Same(entry, byYear(db, Year), columns);
            if (byKey != null) Model.Same(entry, byKey(db, entry), columns);

            // A second entry in the same year shows that update touches only the row with the
            // given Id.
            var other = Model.Filled<T>(Hospital, Year, "other");
            int otherId = add(db, other);
            var changed = Model.Filled<T>(Hospital, Year, "changed");
            // Filled always sets Id to 0, so the id is put in by reflection.
            typeof(T).GetProperty("Id").SetValue(changed, id);
            Assert.Equal(id, update(db, changed));
            Model.Same(changed, byId(db, id), columns);
            Model.Same(other, byId(db, otherId), columns);

            // Both sources must give the EMR row alone, even though two hospital rows now share
            // the year.
            foreach (var source in new[] { "TABLE", "SP" })
                EmrFigures(emrRow, emr(new LocalDbData(ConnectionString, source), Year));

            // With a pool of one, a call that keeps its connection makes the next call wait two
            // seconds and fail without reaching the database.
            ILocalDbData one = new LocalDbData(OneConnection, "TABLE"), oneSp = new LocalDbData(OneConnection, "SP");
            var calls = new List<Func<object>> { () => add(one, entry), () => update(one, changed), () => list(one), () => listByYear(one, Year),
                () => byId(one, id), () => byYear(one, Year), () => emr(one, Year), () => emr(oneSp, Year) };
            if (byKey != null) calls.Add(() => byKey(one, entry));
            EachFailsWithTheDatabaseError("REPORTS.." + table, calls.ToArray());
        }

        /// <summary>The EMR reader gives the EMR's row alone: each field it fills is the EMR's, and it fills some.</summary>
        static void EmrFigures<T>(T emrRow, object read)
        {
            // The reader may return a list or a single model, and in either case there must be
            // exactly one row.
            var figures = read is IEnumerable rows ? Assert.Single(rows.Cast<T>()) : (T)read;
            Assert.NotNull(figures);
            // Only string fields are checked. A field the reader leaves null is taken as not
            // filled.
            var filled = typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetValue(figures) != null).ToList();
            // At least one field other than ReportingYear must be filled, so an empty model fails
            // the check.
            Assert.Contains(filled, p => p.Name != "ReportingYear");
            // A field that is NULL in the EMR row, such as HfHudCode, has to read back as "" when
            // the reader fills it.
            Assert.All(filled, p => Assert.Equal(p.GetValue(emrRow) ?? "", p.GetValue(figures)));
        }

        List<string> Columns(string table)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand($"SELECT * FROM REPORTS..{table} WHERE 1 = 0", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    return Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            }
        }

        /// <summary>The EMR's row (HfHudCode NULL) put in with plain SQL, as the EMR would.</summary>
        void InsertEmrRow<T>(string table, List<string> columns, T row)
        {
            // Id is left to the database and HfHudCode stays NULL. Each field is inserted under
            // its matching column, which may carry the "Code" ending.
            var fields = typeof(T).GetProperties().Where(p => p.Name != "Id" && p.Name != "HfHudCode" && Model.Column(p.Name, columns) != null).ToList();
            Sql($"INSERT INTO REPORTS..{table} ({string.Join(", ", fields.Select(p => Model.Column(p.Name, columns)))}) VALUES ({string.Join(", ", fields.Select(p => "@" + p.Name))})",
                fields.Select(p => ("@" + p.Name, p.GetValue(row))).ToArray());
        }
    }
}
