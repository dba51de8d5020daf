/*
 * Carries one year's patient summary for a facility as string totals: in-patients, newborns,
 * discharges, two further totals, transfers in and out and patients remaining, plus reporting,
 * draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class SummaryOfPatientsDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        /// <summary>
        /// None of these totals is computed from the others here, so TotalPatientsRemaining is kept
        /// exactly as supplied.
        /// </summary>
        public string TotalInPatients { get; set; } 
        public string TotalNewborn { get; set; }  
        public string TotalDischarges { get; set; }  
        public string TotalPad { get; set; }  
        public string TotalIbd { get; set; }  
        public string TotalInpatientTransTo { get; set; }
        public string TotalInpatientTransFrom { get; set; }
        public string TotalPatientsRemaining { get; set; }  
        public String ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
        [Obsolete] public Boolean IsUploaded { get; set; }
        [Obsolete] public String UploadedBy { get; set; }
        [Obsolete] public DateTime UploadedDateTime { get; set; }
    }
}
