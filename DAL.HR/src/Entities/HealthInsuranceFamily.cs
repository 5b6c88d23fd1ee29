namespace DAL.HR.Entities
{
    /// <summary>
    /// A family coverage row of a health insurance type.
    /// </summary>
    public class HealthInsuranceFamily
    {
        public int HealthInsuranceFamilyCode { get; set; }
        public int HealthInsuranceTypeCode { get; set; }
    }
}
