/*
 * Quick search input that can narrow military data to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

public class MilitaryDataSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
