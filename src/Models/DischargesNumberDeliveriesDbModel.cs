/*
 * Carries one year's delivery totals for a facility as four string counts with reporting, draft,
 * version and timestamp fields; the class adds no logic and keeps no sum across the four.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesNumberDeliveriesDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string TotalifDelivery { get; set; }
        public string TotalLbvDelivery { get; set; }
        public string TotalLbcDelivery { get; set; }
        public string TotalOtherDelivery { get; set; }
        public String ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
