/*
 * A SubContractGroups lookup keyed by int and reached through ContractGroupRepository. Closed is
 * nullable, so it can be unset as well as true or false.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class SubContractGroups
    {
        public int SubContractGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public DateTime MDT { get; set; }
        public Audit Audit { get; set; }
    }
}
