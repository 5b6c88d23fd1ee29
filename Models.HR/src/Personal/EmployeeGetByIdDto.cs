/*
 * Full employee record for a single lookup. It adds social insurance, the attendance extension,
 * the image, custom salary lines and a flag telling whether salary bands can be deleted.
 */
using Models.HR.BasicData.HumanResource;
using Models.HR.BasicData.Payroll;

namespace Models.HR.Personal;

public class EmployeeGetByIdDto : EmployeeDto
{
    public SocialInsuranceDto SocialInsurance { get; set; }
    public EmployeesExtendDto EmployeesExtend { get; set; }
    public string UserImage { get; set; }
    public bool CanDeleteBandSalary { get; set; }
    public List<SalaryDetailCustomForEmpDto> CustomSalaryDetails { get; set; }
}
