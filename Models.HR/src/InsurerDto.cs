/*
 * Insurer DTOs: the grid row adds Closed to the code, central code and names that the separate
 * list DTO holds, and the save DTO extends the grid row with Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class InsurerGridDto
{
    public int InsurerCode { get; set; }
    public string CentralCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class InsurerListDto
{
    public int InsurerCode { get; set; }
    public string CentralCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class InsurerDto : InsurerGridDto
{
    public CreateModifyDto Audit { get; set; }
}
