using SharedKernel.Global.Dto;

namespace DAL.HR.Model;

/// <summary>
/// Employee search: field filters, or the quick text search.
/// </summary>
public class SearchEmployeeModel : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
    public string SrchDepartmentCode { get; set; }
    public string SrchSectionCode { get; set; }
    public string SrchDivisionCode { get; set; }
}
