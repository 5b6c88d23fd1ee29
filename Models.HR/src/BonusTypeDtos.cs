using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of bonus types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class BonusTypeListDto
{
    public int BonusTypeCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class BonusTypeGridDto : BonusTypeListDto
{
}

public class BonusTypeDto : BonusTypeListDto
{
    public CreateModifyDto Audit { get; set; }
}
