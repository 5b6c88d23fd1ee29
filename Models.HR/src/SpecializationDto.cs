/*
 * Specialization DTOs: the grid shape holds the code, both names and Serial, and the full DTO adds
 * the audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class SpecializationGridDto
{
    public int SpecializationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

/// <summary>
/// It adds no members, so list rows and grid rows have the same fields.
/// </summary>
public class SpecializationListDto : SpecializationGridDto { }

public class SpecializationDto : SpecializationGridDto
{
    public CreateModifyDto Audit { get; set; }
}
