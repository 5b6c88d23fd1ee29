/*
 * Grid row of a resignation reason, adding no fields to EmployeeResignationReasonDto.
 */
namespace Models.HR.Personal;

public class EmployeeResignationGridDto : EmployeeResignationReasonDto
{
}
