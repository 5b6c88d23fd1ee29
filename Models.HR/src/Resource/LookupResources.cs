namespace Models.HR.Resource;

/// <summary>
/// Fixed lookup lists.
/// </summary>
public static class LookupResources
{
    /// <summary>
    /// The tax sheet templates (TaxSheet.TaxSheetTemplateCode): the general sheet and the 2020
    /// and 2023 sheets that a pay band points at through TaxSheetCode, Tax2020Code and Tax2023Code.
    /// </summary>
    public static List<LookupDto> GetTaxSheetTemplate() =>
    [
        new() { Code = "1", Name = "Tax sheet", Arabic_Name = "شريحة ضريبية" },
        new() { Code = "2", Name = "Tax sheet 2020", Arabic_Name = "شريحة ضريبية 2020" },
        new() { Code = "3", Name = "Tax sheet 2023", Arabic_Name = "شريحة ضريبية 2023" },
    ];
}
