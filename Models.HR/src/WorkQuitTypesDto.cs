/*
 * Work quit type DTOs: the grid shape holds the code, both names and Serial, and the full DTO adds
 * the audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class WorkQuitTypesGridDto
{
    public int WorkQuitTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class WorkQuitTypesListDto : WorkQuitTypesGridDto { }

public class WorkQuitTypesDto : WorkQuitTypesGridDto
{
    public CreateModifyDto Audit { get; set; }
}
