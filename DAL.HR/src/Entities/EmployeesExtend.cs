namespace DAL.HR.Entities;

/// <summary>
/// Attendance extension of an employee; EmployeeExtendCode is the employee's code (1:1).
/// </summary>
public class EmployeesExtend
{
    public int EmployeeExtendCode { get; set; }
    public int? DefaultShiftCode { get; set; }
    public int? TimeScheduleTypeCode { get; set; }
}
