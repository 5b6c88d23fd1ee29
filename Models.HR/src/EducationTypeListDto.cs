namespace Models.HR;

/// <summary>
/// A row of education types for selection lists.
/// </summary>
public class EducationTypeListDto
{
    public int EducationTypeCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
