/*
 * Carries one year's expense figures for a facility as strings, grouped into three sets each
 * ending in its own total, then a grand total, plus reporting, draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class ExpensesDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string SalariesWages { get; set; }
        public string EmployeeBenefits { get; set; }
        public string Allowances { get; set; }
        /// <summary>
        /// TotalPs, TotalMooe, TotalCo and GrandTotal are stored, not computed, so they stay as
        /// supplied when the amounts beside them change.
        /// </summary>
        public string TotalPs { get; set; }
        public string TotalAmountMedicine { get; set; }
        public string TotalAmountMedicalSupplies { get; set; }
        public string TotalAmountUtilities { get; set; }
        public string TotalAmountNonMedicalservice { get; set; }
        public string TotalMooe { get; set; }
        public string AmountInfrastructure { get; set; }
        public string AmountEquipment { get; set; }
        public string TotalCo { get; set; }
        public string GrandTotal { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
