/*
 * Lookup keyed by an int CalculateTypeCode, holding only English and Arabic names and an audit
 * stamp, with no Serial.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Calculation type lookup.
    /// </summary>
    public class CalculateType
    {
        public int CalculateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
