using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of day rates for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class DayRateListDto
{
    public byte DayRateCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class DayRateGridDto : DayRateListDto
{
}

public class DayRateDto : DayRateListDto
{
    public CreateModifyDto Audit { get; set; }
}
