/*
 * A tax sheet lookup keyed by int, with English and Arabic names and a text Serial. Closed and
 * TaxSheetTemplateCode are nullable, so either may be left unset.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class TaxSheet
    {
        public int TaxSheetCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Serial { get; set; }
        public bool? Closed { get; set; }
        public int? TaxSheetTemplateCode { get; set; }
        public Audit Audit { get; set; }
    }
}
