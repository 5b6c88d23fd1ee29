/*
 * Lookup keyed by an int BonusGiftCode, with a text Serial separate from the key, English and
 * Arabic names, and an audit stamp.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Bonus gift lookup.
    /// </summary>
    public class BonusGift
    {
        public int BonusGiftCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
