using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of bonus gifts for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class BonusGiftListDto
{
    public int BonusGiftCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class BonusGiftGridDto : BonusGiftListDto
{
}

public class BonusGiftDto : BonusGiftListDto
{
    public CreateModifyDto Audit { get; set; }
}
