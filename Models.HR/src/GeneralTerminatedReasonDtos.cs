using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of general termination reasons for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class GeneralTerminatedReasonListDto
{
    public int GeneralTerminatedCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class GeneralTerminatedReasonGridDto : GeneralTerminatedReasonListDto
{
}

public class GeneralTerminatedReasonDto : GeneralTerminatedReasonListDto
{
    public CreateModifyDto Audit { get; set; }
}
