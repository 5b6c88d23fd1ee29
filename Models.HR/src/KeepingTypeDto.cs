/*
 * Keeping type DTOs: the grid row is reused unchanged as the list DTO and extended with Audit as
 * the save DTO.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class KeepingTypeGridDto
{
    public int KeepingTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class KeepingTypeListDto : KeepingTypeGridDto { }

public class KeepingTypeDto : KeepingTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
