namespace Models.HR;

/// <summary>
/// A keeping (custody) record of an employee; the grid and save DTOs share these fields.
/// </summary>
public class KeepingDto
{
    public int KeepingCode { get; set; }
    public double Serial { get; set; }
    public int EmployeeCode { get; set; }
    public DateTime? FromDate { get; set; }
    public double? KeepingValue { get; set; }
    public string KeepingDeception { get; set; }
    public bool? Retrieve { get; set; }
    public DateTime? RetrieveDate { get; set; }
    public int? KeepingTypeCode { get; set; }
    public int? KeepingCount { get; set; }
    public string KeepingDescriptionNumber { get; set; }
}
