/*
 * Carries one bed-capacity record as plain properties: facility code, capacity, bed count,
 * occupancy rate and reporting year as strings, plus draft, version and timestamp fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class BedCapacityDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String AuthorizeBedCapacity { get; set; }
        public String ImplementingBed { get; set; }
        public String BedOccupancyRate { get; set; }
        public String ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
        /// <summary>
        /// These three members are marked Obsolete with no message, so any code that reads or
        /// writes them gets a compiler warning.
        /// </summary>
        [Obsolete] public Boolean IsUploaded { get; set; }
        [Obsolete] public String UploadedBy { get; set; }
        [Obsolete] public DateTime UploadedDateTime { get; set; }
    }
}
