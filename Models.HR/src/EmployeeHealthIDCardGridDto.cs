/*
 * Grid row of a health ID card; it adds nothing to the shared fields.
 */
namespace Models.HR;

public class EmployeeHealthIDCardGridDto : EmployeeHealthIDCardDto
{
}
