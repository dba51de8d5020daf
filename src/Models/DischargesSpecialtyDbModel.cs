/*
 * Holds one discharge row per type of service: patient count and total length of stay, counts
 * split by payer, counts by outcome, death counts, totals and remarks, all as strings. The class
 * derives nothing, so NphTotal, PhTotal, TotalDeaths and TotalDischarges hold only what was
 * supplied.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesSpecialtyDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String TypeOfService { get; set; }
        /// <summary>
        /// Free text beside TypeOfService; no rule here requires or clears it based on that value.
        /// </summary>
        public String OtherTypeOfServiceSpecify { get; set; }
        public string NoPatients { get; set; }
        public string Totallengthstay { get; set; }
        public string NpPay { get; set; }
        public string NphServiceCharity { get; set; }
        public string NphTotal { get; set; }
        public string PhPay { get; set; }
        public string PhService { get; set; }
        public string PhTotal { get; set; }
        public string Hmo { get; set; }
        public string Owwa { get; set; }
        public string RecoveredImproved { get; set; }
        public string Transferred { get; set; }
        public string Hama { get; set; }
        public string Absconded { get; set; }
        public string Unimproved { get; set; }
        public string DeathsBelow48 { get; set; }
        public string DeathsOver48 { get; set; }
        public string TotalDeaths { get; set; }
        public string TotalDischarges { get; set; }
        public string Remarks { get; set; }
        public String ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
        /// <summary>
        /// Obsolete with no message, so any use of these three members raises a compiler warning.
        /// </summary>
        [Obsolete] public Boolean IsUploaded { get; set; }
        [Obsolete] public String UploadedBy { get; set; }
        [Obsolete] public DateTime UploadedDateTime { get; set; }
    }
}
