using System;
using Xunit;

namespace BelriVik.Library.Tests
{
    /// <summary>Fills a report model's fields and compares two of them, field by field.</summary>
    public static class Model
    {
        public static readonly DateTime Time = new DateTime(2025, 3, 14, 9, 26, 53);

        /// <summary>Strings "Name-tag", whole numbers, true, whole-second times; HfHudCode and ReportingYear as given.</summary>
        public static T Filled<T>(string hfHudCode, string year, string tag = "a") where T : new()
        {
            var model = new T();
            int n = tag.GetHashCode() & 0xFF;
            foreach (var property in typeof(T).GetProperties())
            {
                n++;
                var type = property.PropertyType;
                property.SetValue(model, property.Name == "Id" ? 0
                    : property.Name.Equals("HfHudCode", StringComparison.OrdinalIgnoreCase) ? hfHudCode
                    : property.Name == "ReportingYear" ? year
                    : type == typeof(string) ? $"{property.Name}-{tag}"
                    : type == typeof(int) ? n
                    : type == typeof(bool) ? (object)true
                    : Time.AddMinutes(n));
            }
            return model;
        }

        /// <summary>Every field alike but Id and the obsolete upload fields, which no table holds.</summary>
        public static void Same<T>(T expected, T actual)
        {
            Assert.NotNull(actual);
            foreach (var property in typeof(T).GetProperties())
                if (property.Name != "Id" && !property.IsDefined(typeof(ObsoleteAttribute), false))
                    Assert.True(Equals(property.GetValue(expected), property.GetValue(actual)),
                        $"{typeof(T).Name}.{property.Name}: expected {property.GetValue(expected)}, got {property.GetValue(actual)}");
        }
    }
}
