/*
 * Carries promotion filters: employee, reason, old and new location, section, position and level,
 * plus from-to ranges for date and for old and new salary. Every filter is nullable or a string,
 * so any of them can be left unset.
 */
using SharedKernel.Global.Dto;

namespace DAL.HR.Model;

/// <summary>
/// Promotion search: field filters (always within SrchSystemType), or the quick text search.
/// </summary>
public class SearchPromotionModel : QuickSearchDto
{
    public int? SrchSystemType { get; set; }
    public int? SrchUserId { get; set; }
    public int? SrchEmployeeCode { get; set; }
    public byte? SrchPromotionReasonCode { get; set; }
    /// <summary>
    /// Location and level codes are byte, which limits them to 0 to 255. Sections and positions are
    /// matched as strings.
    /// </summary>
    public byte? SrchOldLocation { get; set; }
    public byte? SrchNewLocation { get; set; }
    public string SrchOldSection { get; set; }
    public string SrchNewSection { get; set; }
    public string SrchOldPosition { get; set; }
    public string SrchNewPosition { get; set; }
    public byte? SrchOldLevel { get; set; }
    public byte? SrchNewLevel { get; set; }
    public DateTime? SrchFromDate { get; set; }
    public DateTime? SrchToDate { get; set; }
    /// <summary>
    /// The salary bounds are double and come in pairs, and either end of a pair may be null on its
    /// own.
    /// </summary>
    public double? SrchFromOldSalary { get; set; }
    public double? SrchToOldSalary { get; set; }
    public double? SrchFromNewSalary { get; set; }
    public double? SrchToNewSalary { get; set; }
    /// <summary>
    /// bool? lets the caller leave the closed state unset, besides true and false.
    /// </summary>
    public bool? SrchIsClosed { get; set; }
}
