namespace DAL.HR.Entities
{
    /// <summary>
    /// General type lookup (read only).
    /// </summary>
    public class GeneralType
    {
        public int GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
