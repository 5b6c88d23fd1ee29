using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of bank account types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class BankAccountTypeListDto
{
    public int BankAccountTypeCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class BankAccountTypeGridDto : BankAccountTypeListDto
{
}

public class BankAccountTypeDto : BankAccountTypeListDto
{
    public CreateModifyDto Audit { get; set; }
}
