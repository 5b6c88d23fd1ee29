namespace Models.HR.BasicData.Payroll;

/// <summary>
/// A salary line of an employee with its band's names and payroll flags.
/// </summary>
public class SalaryDetailCustomForEmpDto
{
    public int SerialAuto { get; set; }
    public int EmployeeCode { get; set; }
    public int BandCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public double? Amount { get; set; }
    public byte CurrencyCode { get; set; }
    public byte SalaryCurrencyCode { get; set; }
    public double? CurrencyAmount { get; set; }
    public bool? Taxable { get; set; }
    public bool? OutOfTotal { get; set; }
    public string Insurable { get; set; }
}
