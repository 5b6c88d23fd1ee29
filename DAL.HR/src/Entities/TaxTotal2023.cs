/*
 * A lookup keyed by a string code, so TaxTotal2023Repository's GetById and Edit take strings.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class TaxTotal2023
    {
        public string TaxTotal2023Code { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
