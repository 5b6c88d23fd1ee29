/*
 * University DTOs: the grid shape holds the code, both names and Serial, and the full DTO adds the
 * audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class UniversityGridDto
{
    public int UniversityCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class UniversityListDto : UniversityGridDto { }

public class UniversityDto : UniversityGridDto
{
    public CreateModifyDto Audit { get; set; }
}
