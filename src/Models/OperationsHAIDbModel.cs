/*
 * Carries one facility's infection figures as strings: an overall count, discharges and rate, then
 * four groups each holding a patient count, an exposure total and a result.
 */
using System;

namespace BelriVik.Library.Models
{
    public class OperationsHAIDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        /// <summary>
        /// Each result field is stored next to its inputs rather than computed, so changing NumHai
        /// or NumDischarges leaves InfectionRate as it was.
        /// </summary>
        public string NumHai { get; set; }
        public string NumDischarges { get; set; }
        public string InfectionRate { get; set; }
        public string PatientNumVap { get; set; } 
        public string TotalVentilatorDays { get; set; } 
        public string ResultVap { get; set; } 
        public string PatientNumBsi { get; set; }
        public string TotalNumCentralline { get; set; }
        public string ResultBsi { get; set; } 
        public string PatientNumUti { get; set; } 
        public string TotalCatheterDays { get; set; } 
        public string ResultUti { get; set; } 
        public string NumSsi { get; set; } 
        public string TotalProceduresDone { get; set; } 
        public string ResultSsi { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
