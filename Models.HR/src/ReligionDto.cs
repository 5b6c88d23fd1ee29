/*
 * Religion DTOs with no list DTO; the save DTO adds Audit to the code and names.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class ReligionGridDto
{
    public byte ReligionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class ReligionDto : ReligionGridDto
{
    public CreateModifyDto Audit { get; set; }
}
