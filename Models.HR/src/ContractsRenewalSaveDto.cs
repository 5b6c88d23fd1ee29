/*
 * Carries one contract renewal for saving. The old and the new contract each have a code, a start
 * date and an expiry date, each date paired with a Hijri string. These dates are non-nullable, so
 * unset ones arrive as DateTime.MinValue, while RenewalDate may be null.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class ContractsRenewalSaveDto
{
    public int ContractsRenewalCode { get; set; }
    public int EmployeeCode { get; set; }
    public int Serial { get; set; }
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
    public DateTime? RenewalDate { get; set; }
    public CreateModifyDto Audit { get; set; }
}
