/*
 * Save input of military data; it adds no Audit to the shared fields.
 */
namespace Models.HR.Personal;

public class MilitaryDataSaveDto : MilitaryDataDto
{
}
