/*
 * Carries one quality-management entry: a type, description, certifying body and accreditation
 * strings with a validity window, plus reporting, draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class QualityManagementDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String QualityMgmtType { get; set; }
        public String IadDescription { get; set; }
        public String CertifyingBody { get; set; }
        public String PhilhealthAccreditation { get; set; }
        /// <summary>
        /// ValidityFrom and ValidityTo are non-nullable, so an unset bound reads as
        /// DateTime.MinValue and nothing checks that From comes before To.
        /// </summary>
        public DateTime ValidityFrom { get; set; }
        public DateTime ValidityTo { get; set; }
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
