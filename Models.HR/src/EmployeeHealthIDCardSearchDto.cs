/*
 * Quick search input that can narrow health ID cards to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class EmployeeHealthIDCardSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
