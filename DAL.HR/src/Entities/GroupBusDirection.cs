/*
 * Bus direction lookup row with an int key, English and Arabic names and a shared-kernel Audit
 * value.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Group bus direction lookup.
    /// </summary>
    public class GroupBusDirection
    {
        public int GroupBusDirectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
