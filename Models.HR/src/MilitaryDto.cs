/*
 * Military status DTOs: a byte code, names and Serial, reused as the list DTO and extended with
 * Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class MilitaryGridDto
{
    public byte MilitaryCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class MilitaryListDto : MilitaryGridDto { }

public class MilitaryDto : MilitaryGridDto
{
    public CreateModifyDto Audit { get; set; }
}
