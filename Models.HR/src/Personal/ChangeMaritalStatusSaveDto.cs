/*
 * Save input of a marital status change; it adds no Audit to the shared fields.
 */
namespace Models.HR.Personal;

public class ChangeMaritalStatusSaveDto : ChangeMaritalStatusDto
{
}
