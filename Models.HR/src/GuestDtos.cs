using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of guests for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class GuestListDto
{
    public byte GuestCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class GuestGridDto : GuestListDto
{
}

public class GuestDto : GuestListDto
{
    public CreateModifyDto Audit { get; set; }
}
