using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of bus directions for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class BusDirectionsListDto
{
    public int DirectionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class BusDirectionsGridDto : BusDirectionsListDto
{
}

public class BusDirectionsDto : BusDirectionsListDto
{
    public CreateModifyDto Audit { get; set; }
}
