/*
 * Quick search input that can narrow health cards to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class HealthCardSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
