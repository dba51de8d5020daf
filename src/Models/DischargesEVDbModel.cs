/*
 * Carries one emergency-visit summary as plain properties: a total, adult and pediatric splits and
 * a facility-to-facility count, all strings, with nothing here tying the splits to the total.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesEVDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string EmergencyVisits { get; set; }
        public string EmergencyVisitsAdult { get; set; }
        public string EmergencyVisitsPediatric { get; set; }
        public string EvFromFacilityToAnother { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
