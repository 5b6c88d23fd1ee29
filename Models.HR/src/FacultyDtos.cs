using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of faculties for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class FacultyListDto
{
    public short FacultyCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class FacultyGridDto : FacultyListDto
{
}

public class FacultyDto : FacultyListDto
{
    public CreateModifyDto Audit { get; set; }
}
