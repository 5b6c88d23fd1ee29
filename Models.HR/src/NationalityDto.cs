/*
 * Nationality DTOs: the list DTO repeats the grid row's four fields as its own class rather than
 * inheriting them, and the save DTO adds Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class NationalityGridDto
{
    public byte NationalityCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class NationalityListDto
{
    public byte NationalityCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class NationalityDto : NationalityGridDto
{
    public CreateModifyDto Audit { get; set; }
}
