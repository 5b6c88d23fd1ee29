/*
 * Lookup keyed by a byte DayRateCode; Employee.DayRate is a double, so it is not this code.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Day rate lookup.
    /// </summary>
    public class DayRate
    {
        public byte DayRateCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
