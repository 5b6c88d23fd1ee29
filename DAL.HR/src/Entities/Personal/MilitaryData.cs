/*
 * Military service row for one employee. It points to a Military status by byte code and to a city
 * by int code, and holds certificate text, notes and dates.
 */
using SharedKernel.Global.Entities;

namespace DAL.HR.Entities.Personal;

/// <summary>
/// Military service data of an employee; one row per employee.
/// </summary>
public class MilitaryData
{
    public int EmployeeCode { get; set; }
    public byte? MilitaryCode { get; set; }
    public int? CityCode { get; set; }
    public DateTime? MilitaryDate { get; set; }
    public DateTime? MilitaryExpireDate { get; set; }
    public string District { get; set; }
    public string CertificationNumber { get; set; }
    /// <summary>
    /// IssueDateHijri and ExpireDateHijri have no DateTime partner here, unlike MilitaryDate,
    /// MilitaryExpireDate and StandbyExpireDate, which are each stored twice.
    /// </summary>
    public string IssueDateHijri { get; set; }
    public string ExpireDateHijri { get; set; }
    public string MilitaryDateHijri { get; set; }
    public string MilitaryExpireDateHijri { get; set; }
    public string MilitaryInformation { get; set; }
    public string MilitaryNotes { get; set; }
    public DateTime? StandbyExpireDate { get; set; }
    public string StandbyExpireDateHijri { get; set; }
    public Audit Audit { get; set; }
}
