/*
 * Health insurance type with English and Arabic names, a nullable Closed flag and its family
 * coverage rows.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Health insurance type with its family coverage rows.
    /// </summary>
    public class HealthInsuranceTypes
    {
        public int HealthInsuranceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// Starts as an empty list, so a newly created instance has an empty collection, not a null
        /// one. Each HealthInsuranceFamily carries this type's int code.
        /// </summary>
        public ICollection<HealthInsuranceFamily> HealthInsuranceFamilyNavigation { get; set; } = new List<HealthInsuranceFamily>();
        public Audit Audit { get; set; }
    }
}
