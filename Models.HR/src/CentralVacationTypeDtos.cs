using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of central vacation types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class CentralVacationTypeListDto
{
    public int VacationCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class CentralVacationTypeGridDto : CentralVacationTypeListDto
{
}

public class CentralVacationTypeDto : CentralVacationTypeListDto
{
    public CreateModifyDto Audit { get; set; }
}
