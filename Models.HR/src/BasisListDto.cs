/*
 * Adds no members to BasisDto; only the type name differs.
 */
namespace Models.HR;

public class BasisListDto : BasisDto
{
}
