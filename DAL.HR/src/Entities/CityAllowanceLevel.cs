namespace DAL.HR.Entities
{
    /// <summary>
    /// City allowance level lookup.
    /// </summary>
    public class CityAllowanceLevel
    {
        public int CityAllowanceLevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
