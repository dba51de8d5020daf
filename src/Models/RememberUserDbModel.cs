/*
 * Holds one remembered login as an Id, an employee code, a username and a password string.
 */
using System;

namespace BelriVik.Library.Models
{
    public class RememberUserDbModel
    {
        public int Id { get; set; }
        public String EmployeeCode { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
    }
}
