namespace DAL.HR.Entities
{
    /// <summary>
    /// Budget lookup (read only).
    /// </summary>
    public class Budget
    {
        public int BudgetCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
