/*
 * Entity for one contract renewal, with navigations to the employee and to both Contract rows. It
 * holds the contract code and its start and expiry dates before and after the renewal, each date
 * also stored as a Hijri string.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities;

/// <summary>
/// A contract renewal of an employee: the old contract taken from the employee and the new one.
/// </summary>
public class ContractsRenewal
{
    public int ContractsRenewalCode { get; set; }
    public int EmployeeCode { get; set; }
    public int Serial { get; set; }
    /// <summary>
    /// The old and new codes are bytes pointing to the same Contract lookup, hence one navigation
    /// for each.
    /// </summary>
    public byte ContractCodeOld { get; set; }
    public DateTime ContractDateOld { get; set; }
    public string ContractDateOldHijri { get; set; }
    public DateTime ContractExpireDateOld { get; set; }
    public string ContractExpireDateOldHijri { get; set; }
    public byte ContractCodeNew { get; set; }
    public DateTime ContractDateNew { get; set; }
    public string ContractDateNewHijri { get; set; }
    public DateTime ContractExpireDateNew { get; set; }
    public string ContractExpireDateNewHijri { get; set; }
    public bool DocumentationDone { get; set; }
    /// <summary>
    /// RenewalDate is nullable, while all four contract dates are required.
    /// </summary>
    public DateTime? RenewalDate { get; set; }
    public Audit Audit { get; set; }

    public virtual Employee EmployeeCodeNavigation { get; set; }
    public virtual Contract ContractCodeOldNavigation { get; set; }
    public virtual Contract ContractCodeNewNavigation { get; set; }
}
