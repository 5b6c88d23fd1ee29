using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of banks for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class BankListDto
{
    public byte BankCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class BankGridDto : BankListDto
{
}

public class BankDto : BankListDto
{
    public CreateModifyDto Audit { get; set; }
}

public class BankFileDesignDto
{
    public int BankFileDesignCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
