/*
 * Save input of a health card; unlike the health ID card save DTO, it has no Audit.
 */
namespace Models.HR;

public class HealthCardSaveDto : HealthCardDto
{
}
