/*
 * Bank lookup keyed by a byte code, the same type as Employee.BankCode, so at most 256 codes fit
 * (0 to 255).
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Bank lookup.
    /// </summary>
    public class Bank
    {
        public byte BankCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
