/*
 * Promotion reason keyed by a byte. IsPromotionReasons is a plain bool that defaults to false,
 * while SocialIncrease is nullable.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class PromotionReason
    {
        public byte PromotionReasonCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsPromotionReasons { get; set; }
        public bool? SocialIncrease { get; set; }
        public Audit Audit { get; set; }
    }
}
