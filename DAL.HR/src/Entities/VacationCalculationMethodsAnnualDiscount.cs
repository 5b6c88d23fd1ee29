/*
 * Carries only an int key and no Audit, and is served through IGenericRepository.
 */
namespace DAL.HR.Entities
{
    public class VacationCalculationMethodsAnnualDiscount
    {
        public int VacationCalculationMethodsAnnualDiscountCode { get; set; }
    }
}
