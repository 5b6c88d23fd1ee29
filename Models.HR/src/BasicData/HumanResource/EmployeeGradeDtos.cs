using SharedKernel.Global.Dto;

namespace Models.HR.BasicData.HumanResource;

/// <summary>
/// A row of employee grades for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class EmployeeGradeListDto
{
    public int EmployeeGradeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class EmployeeGradeGridDto : EmployeeGradeListDto
{
}

public class EmployeeGradeDto : EmployeeGradeListDto
{
    public CreateModifyDto Audit { get; set; }
}
