/*
 * Carries one emergency-room consultation row as plain properties with no logic, alongside
 * reporting year, draft flag, version and timestamps.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesERDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string ErConsultations { get; set; }
        /// <summary>
        /// Number is a string, so it accepts any text and is null until set.
        /// </summary>
        public String Number { get; set; }
        public String Icd10Code { get; set; }
        public String Icd10Category { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
