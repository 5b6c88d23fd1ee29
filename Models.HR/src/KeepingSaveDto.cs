/*
 * Save input of a keeping record; it adds no Audit to the shared fields.
 */
namespace Models.HR;

public class KeepingSaveDto : KeepingDto
{
}
