using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Design of a bank transfer file.
    /// </summary>
    public class BankFileDesign
    {
        public int BankFileDesignCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
