/*
 * Carries one staffing row: a profession or designation, certification text, and head counts by
 * employment type as strings, plus reporting, draft and version fields.
 */
using System;
namespace BelriVik.Library.Models
{
    public class StaffingPatternDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String ProfessionDesignation { get; set; }
        public String SpecialtyBoardCertified { get; set; }
        /// <summary>
        /// The six count fields are independent strings, and the class keeps no total across them.
        /// </summary>
        public String Fulltime40Permanent { get; set; }
        public String Fulltime40Contractual { get; set; }
        public String ParttimePermanent { get; set; }
        public String ParttimeContractual { get; set; }
        public String ActiveRotatingAffiliate { get; set; }
        public String OutSourced { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
