/*
 * Lookup row whose int key is the type ResignationReason.GeneralTerminatedCode holds, so several
 * resignation reasons can share one general reason.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// General termination reason, grouping resignation reasons.
    /// </summary>
    public class GeneralTerminatedReason
    {
        public int GeneralTerminatedCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
