namespace Models.HR.Personal;

/// <summary>
/// A resignation reason recorded for an employee; the grid and save DTOs share these fields.
/// </summary>
public class EmployeeResignationReasonDto
{
    public int EmployeeResignationReasonCode { get; set; }
    public int EmployeeCode { get; set; }
    public byte ResignationCode { get; set; }
}
