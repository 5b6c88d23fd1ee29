using Models.HR.BasicData.HumanResource;
using Models.HR.BasicData.Payroll;
using SharedKernel.Global.Dto;

namespace Models.HR.Personal;

/// <summary>
/// Save input of an employee; EmployeeCode is null for a new one.
/// </summary>
public class EmployeeSaveDto : EmployeeBaseDto
{
    public int? EmployeeCode { get; set; }
    public List<SalaryDetailGridDto> SalaryDetails { get; set; }
    public SocialInsuranceDto SocialInsurance { get; set; }
    public EmployeesExtendDto EmployeesExtend { get; set; }
    /// <summary>
    /// Image data to store for the employee.
    /// </summary>
    public string UserImage { get; set; }
    public CreateModifyDto Audit { get; set; }
}
