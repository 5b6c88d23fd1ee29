namespace Models.HR.BasicData.Payroll;

/// <summary>
/// A band's flags as read from the payroll basis table.
/// </summary>
public class SalaryDetailCustomDto
{
    public int BandCode { get; set; }
    public bool? OutOfTotal { get; set; }
    public bool? Taxable { get; set; }
}
