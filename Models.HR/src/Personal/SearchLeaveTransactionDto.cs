/*
 * Quick search input that can narrow leave transactions to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

public class SearchLeaveTransactionDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
