/*
 * Resignation reason keyed by a byte, matching EmployeeResignationReason.ResignationCode, with
 * turnover and Closed flags.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class ResignationReason
    {
        public byte ResignationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Serial { get; set; }
        public bool? NotCalculatedWithTurnover { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// Nullable, so a reason may belong to no GeneralTerminatedReason. The navigation below is
        /// typed to that class.
        /// </summary>
        public int? GeneralTerminatedCode { get; set; }
        public GeneralTerminatedReason GeneralTerminatedCodeNavigation { get; set; }
        public Audit Audit { get; set; }
    }
}
