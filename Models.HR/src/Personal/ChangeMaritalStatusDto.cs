namespace Models.HR.Personal;

/// <summary>
/// A change of an employee's marital status; the grid and save DTOs share these fields.
/// </summary>
public class ChangeMaritalStatusDto
{
    public int ChangeMaritalStatusCode { get; set; }
    public int EmployeeCode { get; set; }
    public byte? MaritalCode { get; set; }
}
