/*
 * Grid row of military data; it reuses the shared fields unchanged.
 */
namespace Models.HR.Personal;

public class MilitaryDataGridDto : MilitaryDataDto
{
}
