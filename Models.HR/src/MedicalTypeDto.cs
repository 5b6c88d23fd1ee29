/*
 * Medical type DTOs: code and names only, reused as the list DTO and extended with Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class MedicalTypeGridDto
{
    public int MedicalTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class MedicalTypeListDto : MedicalTypeGridDto { }

public class MedicalTypeDto : MedicalTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
