using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of health insurance types for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class HealthInsuranceTypeListDto
{
    public int HealthInsuranceTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class HealthInsuranceTypeGridDto : HealthInsuranceTypeListDto
{
}

public class HealthInsuranceTypeDto : HealthInsuranceTypeListDto
{
    public List<HealthInsuranceFamilyDto> HealthInsuranceFamilyNavigation { get; set; }
    public CreateModifyDto Audit { get; set; }
}

public class HealthInsuranceFamilyDto
{
    public int HealthInsuranceFamilyCode { get; set; }
    public int HealthInsuranceTypeCode { get; set; }
}
