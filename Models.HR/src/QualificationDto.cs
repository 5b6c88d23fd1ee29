/*
 * Qualification DTOs: the grid row is reused as the list DTO and extended with Audit for saving.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class QualificationGridDto
{
    public int QualificationCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
}

public class QualificationListDto : QualificationGridDto { }

public class QualificationDto : QualificationGridDto
{
    public CreateModifyDto Audit { get; set; }
}
