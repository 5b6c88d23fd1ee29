using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of contract types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class ContractListDto
{
    public byte ContractCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class ContractGridDto : ContractListDto
{
}

public class ContractDto : ContractListDto
{
    public CreateModifyDto Audit { get; set; }
}
