using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of fine specializations for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class FineSpecializationListDto
{
    public int FineSpecializationCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class FineSpecializationGridDto : FineSpecializationListDto
{
}

public class FineSpecializationDto : FineSpecializationListDto
{
    public CreateModifyDto Audit { get; set; }
}
