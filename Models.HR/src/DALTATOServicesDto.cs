namespace Models.HR;

/// <summary>
/// Arguments for the external payroll calculation program DALTATOServices.exe.
/// </summary>
public class DALTATOServicesDto
{
    public int Serial { get; set; }
    public string Action { get; set; }
    public int? EmployeeCode { get; set; }
    public int Year { get; set; }
    public int Month { get; set; }
    public string SolutionPhysicalPath { get; set; }
}
