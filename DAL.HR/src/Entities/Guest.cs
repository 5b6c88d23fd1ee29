/*
 * Guest lookup keyed by a byte, so there are at most 256 codes. Promotion.OldGuest and NewGuest
 * use the same type.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Guest lookup.
    /// </summary>
    public class Guest
    {
        public byte GuestCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
