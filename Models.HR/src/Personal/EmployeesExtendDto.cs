namespace Models.HR.Personal;

/// <summary>
/// The attendance extension of an employee (shares the employee's code).
/// </summary>
public class EmployeesExtendDto
{
    public int EmployeeExtendCode { get; set; }
    public int? DefaultShiftCode { get; set; }
    public int? TimeScheduleTypeCode { get; set; }
}
