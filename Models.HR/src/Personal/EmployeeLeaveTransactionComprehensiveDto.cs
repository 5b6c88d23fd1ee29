namespace Models.HR.Personal;

/// <summary>
/// An employee's latest leave transaction.
/// </summary>
public class EmployeeLeaveTransactionComprehensiveDto : LeaveTransactionDto
{
}
