/*
 * Lookup keyed by an int code, with a text Serial kept apart from the key, English and Arabic
 * names, and an audit stamp.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Bank account type lookup.
    /// </summary>
    public class BankAccountType
    {
        public int BankAccountTypeCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
