/*
 * Keeping type lookup. Its int key is the type held in Keeping.KeepingTypeCode, which is nullable.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class KeepingType
    {
        public int KeepingTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Serial { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
