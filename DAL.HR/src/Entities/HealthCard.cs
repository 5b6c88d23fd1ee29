/*
 * Health card row keyed by EmployeeCode, holding a card number, an issue place and four dates:
 * issue, expiry, end of training and invoice.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// Health card of an employee; one row per employee.
/// </summary>
public class HealthCard
{
    public int EmployeeCode { get; set; }
    public string CardNumber { get; set; }
    public DateTime? IssueDate { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string IssuePlace { get; set; }
    /// <summary>
    /// Each date also has a separate Hijri string, and this class keeps no link between the two, so
    /// both must be set together.
    /// </summary>
    public string IssueDateHijri { get; set; }
    public string ExpireDateHijri { get; set; }
    public DateTime? EndTrainingDate { get; set; }
    public string EndTrainingDateHijri { get; set; }
    public string InvoiceNumber { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public string InvoiceDateHijri { get; set; }
    public Audit Audit { get; set; }
}
