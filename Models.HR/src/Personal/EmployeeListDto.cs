namespace Models.HR.Personal;

public class EmployeeListDto
{
    public int EmployeeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Sex { get; set; }
    /// <summary>
    /// Folder of the employee's image; ImagePath is the resolved image path.
    /// </summary>
    public string EmployeeImageFolder { get; set; }
    public string ImagePath { get; set; }
}
