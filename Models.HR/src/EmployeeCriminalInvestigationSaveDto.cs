/*
 * Save input of a criminal investigation record: the inherited fields plus Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class EmployeeCriminalInvestigationSaveDto : EmployeeCriminalInvestigationDto
{
    public CreateModifyDto Audit { get; set; }
}
