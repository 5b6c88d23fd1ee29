/*
 * Relative type DTOs: the grid row, with Serial and Closed, is reused as the list DTO and extended
 * with Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class RelativeTypesGridDto
{
    public int RelativeTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class RelativeTypesListDto : RelativeTypesGridDto { }

public class RelativeTypesDto : RelativeTypesGridDto
{
    public CreateModifyDto Audit { get; set; }
}
