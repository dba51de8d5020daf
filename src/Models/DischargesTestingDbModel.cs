/*
 * Carries one testing row as plain properties: a group, a test name and a string Number, with
 * reporting year, transaction time, draft flag, version and insert time.
 */
using System;

namespace BelriVik.Library.Models
{
    public class DischargesTestingDbModel
    {
        public int Id { get; set; }
        public String HfHudCode { get; set; }
        public String TestingGroup { get; set; }
        public String Testing { get; set; }
        public String Number { get; set; }
        public String ReportingYear { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public Boolean Draft { get; set; }
        public DateTime DraftDateTime { get; set; }
        public int Version { get; set; }
        public DateTime InsertDateTime { get; set; }
    }
}
