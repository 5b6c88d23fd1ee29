namespace DAL.HR.Entities
{
    /// <summary>
    /// Employee group lookup (read only).
    /// </summary>
    public class EmployeeGroup
    {
        public int EmployeeGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
