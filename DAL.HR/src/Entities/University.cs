/*
 * A university lookup keyed by int. Its Serial is text, so GetMaxSerialNumber counts only serials
 * that parse as whole numbers.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class University
    {
        public int UniversityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Serial { get; set; }
        public Audit Audit { get; set; }
    }
}
