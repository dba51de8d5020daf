/*
 * Records one submission: facility code, reporting year and status, who reported it with their
 * designation, section and department, and when it was reported and inserted.
 */
using System;

namespace BelriVik.Library.Models
{
    /// <summary>
    /// The model when the reports are submitted
    /// </summary>
    public class SubmittedReportDbModel
    {
        public int Id { get; set; }
        public String HfhudCode { get; set; }

        public String ReportingYear { get; set; }
        public String ReportingStatus { get; set; }

        /// <summary>
        /// PERSON
        /// </summary>
        public String ReportedBy { get; set; }
        public String Designation { get; set; }
        public String Section { get; set; }
        public String Department { get; set; }
        /// <summary>
        /// Non-nullable, so an unset DateReported reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateReported { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
