/*
 * Adds nothing to PenaltiesDto; only the type name differs.
 */
namespace DAL.HR.models;

public class PenaltiesSaveDto : PenaltiesDto
{
}
