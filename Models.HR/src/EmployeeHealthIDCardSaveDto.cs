/*
 * Save input of a health ID card: the shared fields plus Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class EmployeeHealthIDCardSaveDto : EmployeeHealthIDCardDto
{
    public CreateModifyDto Audit { get; set; }
}
