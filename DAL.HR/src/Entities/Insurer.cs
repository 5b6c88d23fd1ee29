/*
 * Insurer lookup with an int key, which SocialInsurance.InsurerCode holds as a nullable value,
 * plus a string CentralCode.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class Insurer
    {
        public int InsurerCode { get; set; }
        public string CentralCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
