/*
 * Penalty catalogue keyed by a short PenaltyCode, the type Penalties.PenaltyCode uses. It has a
 * string serial, English and Arabic names, and Closed and ShowInRequest flags.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    public class PenaltiesList
    {
        public short PenaltyCode { get; set; }
        public string PenaltiesListSerial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public bool? ShowInRequest { get; set; }
        /// <summary>
        /// There are four Arabic and four English description slots. The class does not pair them,
        /// so each language is filled on its own.
        /// </summary>
        public string DescriptionArabic1 { get; set; }
        public string DescriptionArabic2 { get; set; }
        public string DescriptionArabic3 { get; set; }
        public string DescriptionArabic4 { get; set; }
        public string DescriptionEnglish1 { get; set; }
        public string DescriptionEnglish2 { get; set; }
        public string DescriptionEnglish3 { get; set; }
        public string DescriptionEnglish4 { get; set; }
        public Audit Audit { get; set; }
    }
}
