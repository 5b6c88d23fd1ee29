/*
 * Vacation collect type DTOs share one grid shape; the list adds nothing and the full DTO adds the
 * audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class VacationCollectTypeGridDto
{
    /// <summary>
    /// As a byte, the code can only hold values from 0 to 255.
    /// </summary>
    public byte VacationCollectCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class VacationCollectTypeListDto : VacationCollectTypeGridDto { }

public class VacationCollectTypeDto : VacationCollectTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
