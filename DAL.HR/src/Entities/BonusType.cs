using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Bonus type lookup; closed types are left out of selection lists.
    /// </summary>
    public class BonusType
    {
        public int BonusTypeCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
