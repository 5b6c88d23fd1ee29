using SharedKernel.Global.Entities;

namespace DAL.HR.Entities.Personal;

/// <summary>
/// Work permit (labour office receipt) of an employee; one row per employee.
/// </summary>
public class WorkCube
{
    public int EmployeeCode { get; set; }
    public DateTime? CubeIssueDate { get; set; }
    public string CubeIssuePlace { get; set; }
    public DateTime? CubeSavedDate { get; set; }
    public string CubeIssueNumber { get; set; }
    public string CubeIssueDateHijri { get; set; }
    public string CubeSavedDateHijri { get; set; }
    public Audit Audit { get; set; }
}
