/*
 * Quick search input that can narrow keeping records to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class KeepingSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
