/*
 * Grid row of a keeping record; it reuses the shared fields unchanged.
 */
namespace Models.HR;

public class KeepingGridDto : KeepingDto
{
}
