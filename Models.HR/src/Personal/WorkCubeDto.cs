namespace Models.HR.Personal;

/// <summary>
/// Work permit data of an employee; the grid and save DTOs share these fields.
/// </summary>
public class WorkCubeDto
{
    public int EmployeeCode { get; set; }
    public DateTime? CubeIssueDate { get; set; }
    public string CubeIssuePlace { get; set; }
    public DateTime? CubeSavedDate { get; set; }
    public string CubeIssueNumber { get; set; }
    public string CubeIssueDateHijri { get; set; }
    public string CubeSavedDateHijri { get; set; }
}
