/*
 * Vacation type DTOs: the grid shape holds a byte code, both names and Serial, and the full DTO
 * adds the audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class VacationTypeGridDto
{
    public byte VacationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class VacationTypeListDto : VacationTypeGridDto { }

public class VacationTypeDto : VacationTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
