/*
 * Quick search input that can narrow criminal investigation records to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class EmployeeCriminalInvestigationSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
