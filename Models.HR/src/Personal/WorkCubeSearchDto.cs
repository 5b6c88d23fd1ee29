/*
 * Quick search input that can narrow work permit data to one employee.
 */
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

public class WorkCubeSearchDto : QuickSearchDto
{
    public int? SrchEmployeeCode { get; set; }
}
