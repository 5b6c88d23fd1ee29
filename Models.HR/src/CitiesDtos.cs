using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of cities for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class CitiesListDto
{
    public int CityCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class CitiesGridDto : CitiesListDto
{
}

public class CitiesDto : CitiesListDto
{
    public CreateModifyDto Audit { get; set; }
}
