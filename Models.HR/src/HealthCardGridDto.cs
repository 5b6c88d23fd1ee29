/*
 * Grid row of a health card; it reuses the shared fields unchanged.
 */
namespace Models.HR;

public class HealthCardGridDto : HealthCardDto
{
}
