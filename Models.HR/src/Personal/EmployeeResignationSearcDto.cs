/*
 * Resignation search request: QuickSearchDto's free text and paging, plus a nullable employee code
 * filter.
 */
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

public class EmployeeResignationSearcDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
