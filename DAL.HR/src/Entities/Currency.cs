/*
 * Currency lookup keyed by a byte code, the type of Employee.CurrencyCode. Rate and Closed are
 * nullable, so a currency may have no rate.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Currency lookup with its exchange rate.
    /// </summary>
    public class Currency
    {
        public byte CurrencyCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? Rate { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
