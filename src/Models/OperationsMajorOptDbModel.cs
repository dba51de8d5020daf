/*
 * Carries one surgical operation row as an operation code, a description and an int Number, with
 * reporting, draft and version fields; Number reads 0 when never set.
 */
using System;

namespace BelriVik.Library.Models
{
    public class OperationsMajorOptDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String OperationCode { get; set; }
        public String SurgicalOperation { get; set; }
        public int Number { get; set; }      
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
