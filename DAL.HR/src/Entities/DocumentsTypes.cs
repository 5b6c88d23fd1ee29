using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Document type lookup.
    /// </summary>
    public class DocumentsTypes
    {
        public int DocumentsTypesCode { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Months a document of this type stays valid from its issue date (HRCommonAppService.GetExpirationDurationDocument).
        /// </summary>
        public int? ExpirationDuration { get; set; }
        public Audit Audit { get; set; }
    }
}
