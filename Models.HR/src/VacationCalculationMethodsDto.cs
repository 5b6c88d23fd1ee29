/*
 * Vacation calculation method DTOs share one grid shape; the list adds nothing and the full DTO
 * adds the audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class VacationCalculationMethodsGridDto
{
    /// <summary>
    /// As a byte, the code can only hold values from 0 to 255.
    /// </summary>
    public byte VacationCalcCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class VacationCalculationMethodsListDto : VacationCalculationMethodsGridDto { }

public class VacationCalculationMethodsDto : VacationCalculationMethodsGridDto
{
    public CreateModifyDto Audit { get; set; }
}
