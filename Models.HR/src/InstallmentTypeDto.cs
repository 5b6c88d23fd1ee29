/*
 * Installment type DTOs: the grid row holds every field, the list DTO reuses it unchanged, and the
 * save DTO adds Audit.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class InstallmentTypeGridDto
{
    public int InstallmentTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Serial { get; set; }
    public bool? Closed { get; set; }
}

public class InstallmentTypeListDto : InstallmentTypeGridDto { }

public class InstallmentTypeDto : InstallmentTypeGridDto
{
    public CreateModifyDto Audit { get; set; }
}
