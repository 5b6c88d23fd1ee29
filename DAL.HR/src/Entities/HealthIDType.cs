/*
 * Health ID type lookup. Its int key is the type of EmployeeHealthIDCard.HealthIDTypeCode, which
 * is nullable, so a card may have no type.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities
{
    /// <summary>
    /// Health ID card type lookup.
    /// </summary>
    public class HealthIDType
    {
        public int HealthIDTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public Audit Audit { get; set; }
    }
}
