/*
 * A payment system lookup with a byte key, so its codes run from 0 to 255.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class SystemPayment
    {
        public byte SystemPayCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
