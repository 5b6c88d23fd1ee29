using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Contract type lookup (Employee.ContractCode, ContractsRenewal old/new codes).
    /// </summary>
    public class Contract
    {
        public byte ContractCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
