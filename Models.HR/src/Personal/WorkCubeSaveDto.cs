/*
 * Save input of work permit data; it adds no Audit to the shared fields.
 */
namespace Models.HR.Personal;

public class WorkCubeSaveDto : WorkCubeDto
{
}
