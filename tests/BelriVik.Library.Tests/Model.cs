using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BelriVik.Library.Tests
{
    /// <summary>Fills a report model's fields and compares two of them, field by field.</summary>
    public static class Model
    {
        /// <summary>
        /// Times are based on whole seconds, so stored datetimes read back equal.
        /// </summary>
        public static readonly DateTime Time = new DateTime(2025, 3, 14, 9, 26, 53);

        /// <summary>Strings "Name-tag", whole numbers, true for tag "a", whole-second times; HfHudCode and ReportingYear as given.</summary>
        public static T Filled<T>(string hfHudCode, string year, string tag = "a") where T : new()
        {
            var model = new T();
            // The first character of the tag seeds the counter, so each tag gets its own numbers
            // and times. For tag "a" (97), the first property gets 98 and the time 09:28:53.
            int n = tag[0];
            foreach (var property in typeof(T).GetProperties())
            {
                n++;
                var type = property.PropertyType;
                // Any type other than string, int or bool is given a DateTime, and SetValue throws
                // for a property that cannot hold one. Matching on HfHudCode ignores case. Only
                // tag "a" sets bools to true, so an entry with tag "changed" flips them.
                property.SetValue(model, property.Name == "Id" ? 0
                    : property.Name.Equals("HfHudCode", StringComparison.OrdinalIgnoreCase) ? hfHudCode
                    : property.Name == "ReportingYear" ? year
                    : type == typeof(string) ? $"{property.Name}-{tag}"
                    : type == typeof(int) ? n
                    : type == typeof(bool) ? (object)(tag == "a")
                    : Time.AddMinutes(n));
            }
            return model;
        }

        /// <summary>The column that holds a field: of the same name, or the name and "Code" (PhilhealthAccreditationCode).</summary>
        public static string Column(string field, IEnumerable<string> columns) =>
            columns.FirstOrDefault(c => c.Equals(field, StringComparison.OrdinalIgnoreCase) || c.Equals(field + "Code", StringComparison.OrdinalIgnoreCase));

        /// <summary>Every field alike but Id: those that are columns of the table where given, else all but the obsolete ones.</summary>
        public static void Same<T>(T expected, T actual, ICollection<string> columns = null)
        {
            Assert.NotNull(actual);
            // Equals on the boxed values compares them by value, and two nulls count as alike.
            foreach (var property in typeof(T).GetProperties())
                if (property.Name != "Id" && (columns == null ? !property.IsDefined(typeof(ObsoleteAttribute), false)
                    : Column(property.Name, columns) != null))
                    Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)),
                        $"{typeof(T).Name}.{property.Name}: expected {property.GetValue(expected)}, got {property.GetValue(actual)}");
        }
    }
}
