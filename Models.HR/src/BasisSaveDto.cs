/*
 * Consists of BasisDto's fields plus the Audit object that is sent with a save.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class BasisSaveDto : BasisDto
{
    public CreateModifyDto Audit { get; set; }
}
