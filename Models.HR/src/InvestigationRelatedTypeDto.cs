/*
 * Investigation related type DTOs: one grid row shape, reused unchanged as the list DTO and
 * extended with Audit as the save DTO.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class InvestigationRelatedTypeGridDto
{
    public int InvestigationRelatedCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class InvestigationRelatedTypeListDto : InvestigationRelatedTypeGridDto { }

public class InvestigationRelatedTypeDto : InvestigationRelatedTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
