/*
 * Holds an employee's code, name, position, department and section as plain strings.
 */
namespace BelriVik.Library.Models
{
    public class UserAccountDbModel
    {
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string Position { get; set; }
        public string Department { get; set; }
        public string Section { get; set; }
    }
}
