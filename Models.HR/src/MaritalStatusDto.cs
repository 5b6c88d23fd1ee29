/*
 * Marital status DTOs: the grid row and the save DTO carry Serial and Closed, while the list DTO
 * is a separate class holding only the byte code and names.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class MaritalStatusGridDto
{
    public byte MaritalCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class MaritalStatusListDto
{
    public byte MaritalCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class MaritalStatusDto : MaritalStatusGridDto
{
    public CreateModifyDto Audit { get; set; }
}
