using Models.HR.BasicData.Payroll;

namespace Models.HR.Personal;

/// <summary>
/// Input of the social insurance calculation: insurance type and salary lines.
/// </summary>
public class EmployeeSocialInsuranceCalcDto
{
    public byte? InsuranceCode { get; set; }
    public List<SalaryDetailGridDto> SalaryDetails { get; set; }
}
