namespace DAL.HR.Model.Attendance.Search;

/// <summary>
/// Selects the attendance sheets of one period (Month, Year) for the given sections and filters.
/// </summary>
public class SearchTimeSheetModel
{
    public byte Month { get; set; }
    public short Year { get; set; }
    public List<string> SectionCodes { get; set; }
    public bool IsCasual { get; set; }
    public List<int> UserEmployees { get; set; }
    public int? EmployeeCode { get; set; }
    public string DepartmentCode { get; set; }
    public string DivisionCode { get; set; }
}
