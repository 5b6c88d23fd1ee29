/*
 * Fine specialization lookup row with an int key and a separate string Serial. Closed is nullable,
 * so null is distinct from false.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Fine specialization lookup.
    /// </summary>
    public class FineSpecialization
    {
        public int FineSpecializationCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
