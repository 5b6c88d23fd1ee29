namespace Models.HR.Personal;

/// <summary>
/// A special vacation balance of an employee (declared by the leave service; nothing fills it yet).
/// </summary>
public class VacationSpecialBalanceDto
{
}
