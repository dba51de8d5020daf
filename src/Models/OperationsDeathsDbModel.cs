/*
 * Carries one facility's yearly death figures as strings: totals split several ways, a gross rate,
 * and a net rate kept beside its own numerator and denominator fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class OperationsDeathsDbModel
    {

        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string TotalDeaths { get; set; }
        public string TotalDeaths48Down { get; set; }
        public string TotalDeaths48Up { get; set; }
        public string TotalErDeaths { get; set; }
        public string TotalDoa { get; set; }
        public string TotalStillBirths { get; set; }
        public string TotalNeonatalDeaths { get; set; }
        public string TotalMaternalDeaths { get; set; }
        public string TotalDeathsNewborn { get; set; }
        public string TotalDischargeDeaths { get; set; }
        /// <summary>
        /// The rates are plain strings set alongside NdrNumerator and NdrDenominator; no code in
        /// the class relates them, so each must be set on its own.
        /// </summary>
        public string GrossDeathRate { get; set; }
        public string NdrNumerator { get; set; }
        public string NdrDenominator { get; set; }
        public string NetDeathRate { get; set; } 
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
