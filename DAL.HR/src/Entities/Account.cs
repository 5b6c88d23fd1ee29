using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Ledger account lookup (code is text).
    /// </summary>
    public class Account
    {
        public string AccountCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
