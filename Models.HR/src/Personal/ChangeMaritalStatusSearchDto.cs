/*
 * Quick search input that can narrow marital status changes to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

public class ChangeMaritalStatusSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
