using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// An amount kept (held back) from an employee; Serial is the payroll row key and
/// KeepingTypeCode goes to the payroll column KeepingCode.
/// </summary>
public class Keeping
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
    public Audit Audit { get; set; }
}
