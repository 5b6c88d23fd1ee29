/*
 * Social insurance job lookup keyed by a string code, with no Audit value.
 */
namespace DAL.HR.Entities
{
    public class SocialInsuranceJob
    {
        public string SocialInsuranceJobCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
