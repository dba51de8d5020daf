/*
 * Holds a facility code, a demo-mode flag and a key string.
 */
using System;

namespace BelriVik.Library.Models
{
    public class SystemSettingsDbModel 
    {
        public String HfHudCode { get; set; }
        public Boolean IsDemoMode { get; set; }
        public String Key { get; set; }
    }
}
