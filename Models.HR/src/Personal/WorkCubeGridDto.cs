/*
 * Grid row of work permit data; it reuses the shared fields unchanged.
 */
namespace Models.HR.Personal;

public class WorkCubeGridDto : WorkCubeDto
{
}
