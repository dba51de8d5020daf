/*
 * Carries one year's revenue amounts for a facility by source, as strings, with a grand total and
 * reporting, draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class RevenuesDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public string AmountFromDoh { get; set; }
        public string AmountFromLgu { get; set; }
        public string AmountFromDonor { get; set; }
        public string AmountFromPrivateOrg { get; set; }
        public string AmountFromPhilhealth { get; set; }
        public string AmountFromPatient { get; set; }
        public string AmountFromReimbursement { get; set; }
        public string AmountFromOtherSources { get; set; }
        /// <summary>
        /// Stored rather than summed, so GrandTotal keeps whatever value was set even if the eight
        /// source amounts change.
        /// </summary>
        public string GrandTotal { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
