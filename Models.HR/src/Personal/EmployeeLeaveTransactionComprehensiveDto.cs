namespace Models.HR.Personal;

/// <summary>
/// An employee's leave summary (declared by the leave service; nothing fills it yet).
/// </summary>
public class EmployeeLeaveTransactionComprehensiveDto
{
}
