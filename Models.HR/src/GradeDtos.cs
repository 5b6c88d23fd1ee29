using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of grades for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class GradeListDto
{
    public int GradeCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class GradeGridDto : GradeListDto
{
}

public class GradeDto : GradeListDto
{
    public CreateModifyDto Audit { get; set; }
}
