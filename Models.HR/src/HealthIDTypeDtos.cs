using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of health ID card types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class HealthIDTypeListDto
{
    public int HealthIDTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class HealthIDTypeGridDto : HealthIDTypeListDto
{
}

public class HealthIDTypeDto : HealthIDTypeListDto
{
    public CreateModifyDto Audit { get; set; }
}
