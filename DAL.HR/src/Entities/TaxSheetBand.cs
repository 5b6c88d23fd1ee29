/*
 * A tax sheet band lookup with a byte key, which limits codes to 0 to 255.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class TaxSheetBand
    {
        public byte TaxSheetBandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public Audit Audit { get; set; }
    }
}
