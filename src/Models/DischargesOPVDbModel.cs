/*
 * Carries one outpatient-visit summary for a facility as string counts: new versus revisit, adult
 * versus pediatric, and several service breakdowns, plus reporting, draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesOPVDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string NewPatient { get; set; }
        public string ReVisit { get; set; }
        public string Adult { get; set; }
        public string Pediatric { get; set; }
        public string AdultGeneralMedicine { get; set; }
        public string SpecialtyNonSurgical { get; set; }
        public string Surgical { get; set; }
        public string Antenatal { get; set; }
        public string PostNatal { get; set; }
        public string ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        /// <summary>
        /// Draft and DraftDateTime are plain values, so the class does not stamp a time when Draft
        /// changes.
        /// </summary>
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
