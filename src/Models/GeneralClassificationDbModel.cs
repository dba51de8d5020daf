/*
 * Carries one facility classification record as code strings: service capability, general and
 * specialty codes, trauma capability, and ownership codes with free-text others, plus reporting,
 * draft and version fields.
 */
using System;

namespace BelriVik.Library.Models
{
    public class GeneralClassificationDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String ServicecapabilityCode { get; set; }
        public String GeneralCode { get; set; }
        public String SpecialtyCode { get; set; }
        /// <summary>
        /// Free text next to SpecialtyCode; the class does not require it for any code value.
        /// </summary>
        public String SpecialtySpecify { get; set; }
        public String TraumaCapabilityCode { get; set; }
        public String NatureOfOwnershipCode { get; set; }
        public String GovernmentCode { get; set; }
        public String NationalCode { get; set; }
        public String LocalCode { get; set; }
        public String PrivateCode { get; set; }
        public String OwnershipOthers { get; set; }
        public String ReportingYear { get; set; }
        public DateTime ReportedDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
        /// <summary>
        /// Obsolete without a message, so using any of these three members compiles with a warning.
        /// </summary>
        [Obsolete] public Boolean IsUploaded { get; set; }
        [Obsolete] public String UploadedBy { get; set; }
        [Obsolete] public DateTime UploadedDateTime { get; set; }
    }
}
