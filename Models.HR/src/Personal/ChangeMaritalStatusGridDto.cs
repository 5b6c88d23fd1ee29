/*
 * Grid row of a marital status change; it reuses the shared fields unchanged.
 */
namespace Models.HR.Personal;

public class ChangeMaritalStatusGridDto : ChangeMaritalStatusDto
{
}
