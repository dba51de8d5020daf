/*
 * Holds four strings describing one report entry: table, description, reporting year and status.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DohReportsDbModel
    {
        public String Table { get; set; }
        public String Description { get; set; }
        public String ReportingYear { get; set; }
        public String ReportingStatus { get; set; }
    }
}
