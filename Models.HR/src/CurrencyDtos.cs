using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of currencies for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class CurrencyListDto
{
    public byte CurrencyCode { get; set; }
    public string Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public double? Rate { get; set; }
    public bool? Closed { get; set; }
}

public class CurrencyGridDto : CurrencyListDto
{
}

public class CurrencyDto : CurrencyListDto
{
    public CreateModifyDto Audit { get; set; }
}
