/*
 * Grade lookup row keyed by an int code, with a string Serial beside English and Arabic names.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Grade lookup.
    /// </summary>
    public class Grade
    {
        public int GradeCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
