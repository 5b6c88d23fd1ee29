/*
 * Tax sheet DTOs: the grid and full shapes share one base, while the list shape stands on its own.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class TaxSheetGridDto
{
    public int TaxSheetCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
    /// <summary>
    /// Its value is meant to match a Code from LookupResources.GetTaxSheetTemplate, read as a
    /// number.
    /// </summary>
    public int? TaxSheetTemplateCode { get; set; }
}

/// <summary>
/// It does not derive from the grid DTO and holds only the code and one name field.
/// </summary>
public class TaxSheetListDto
{
    public int TaxSheetCode { get; set; }
    public string TaxSheetName { get; set; }
}

public class TaxSheetDto : TaxSheetGridDto
{
    public CreateModifyDto Audit { get; set; }
}
