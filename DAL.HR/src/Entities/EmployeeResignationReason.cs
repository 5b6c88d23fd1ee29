using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// One resignation reason recorded for an employee.
/// </summary>
public class EmployeeResignationReason
{
    public int EmployeeResignationReasonCode { get; set; }
    public int EmployeeCode { get; set; }
    public byte ResignationCode { get; set; }
    public Audit Audit { get; set; }
}
