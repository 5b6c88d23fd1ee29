/*
 * Pension DTOs: the grid row is reused as the list DTO and extended with Audit for saving.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class PensionGridDto
{
    public int PensionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class PensionListDto : PensionGridDto { }

public class PensionDto : PensionGridDto
{
    public CreateModifyDto Audit { get; set; }
}
