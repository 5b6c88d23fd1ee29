/*
 * Employee grade lookup row keyed by an int code, with English and Arabic names and a nullable
 * Closed flag.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Employee grade lookup.
    /// </summary>
    public class EmployeeGrade
    {
        public int EmployeeGradeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
