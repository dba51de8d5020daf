// Saves the hospital's bed capacity for a reporting year, reads it back, updates it and reads it again.
// Usage: dotnet run --project examples/ReportExample -- "<connection string>"
using System;
using BelriVik.Library.DbContract;
using BelriVik.Library.DbQuery;
using BelriVik.Library.Models;

ILocalDbData db = new LocalDbData(args[0], "TABLE");
var now = DateTime.Now;
now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
var year = now.Year.ToString();

var entry = new BedCapacityDbModel
{
    HfHudCode = "DOH000000000001234", AuthorizeBedCapacity = "100", ImplementingBed = "80", BedOccupancyRate = "75.5",
    ReportingYear = year, ReportedDateTime = now, Draft = true, DraftDateTime = now, Version = 1, InsertDateTime = now
};
entry.Id = db.AddBedCapacity(entry);
Print("saved", db.GetBedCapacityId(entry.Id));

entry.ImplementingBed = "90";
entry.Draft = false;
db.UpdateBedCapacity(entry);
Print("updated", db.GetBedCapacityByYear(year));

static void Print(string what, BedCapacityDbModel bed) =>
    Console.WriteLine($"{what}: id {bed.Id}, year {bed.ReportingYear}, authorized beds {bed.AuthorizeBedCapacity}, " +
                      $"implementing beds {bed.ImplementingBed}, occupancy {bed.BedOccupancyRate}%, draft {bed.Draft}");
