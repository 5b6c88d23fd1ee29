/*
 * Carries only an int key and no Audit, and is served through IGenericRepository.
 */
namespace DAL.HR.Entities
{
    public class VacationCalculationMethodsDetail
    {
        public int VacationCalculationMethodsDetailCode { get; set; }
    }
}
