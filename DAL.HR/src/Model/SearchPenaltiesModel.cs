using SharedKernel.Global.Dto;

namespace DAL.HR.Model;

/// <summary>
/// Penalty search: field filters, or the quick text search. SrchAbate 1 selects expired penalties.
/// </summary>
public class SearchPenaltiesModel : QuickSearchDto
{
    public int? ShrEmployeeCode { get; set; }
    public short? ShrPenaltyCode { get; set; }
    public byte? SrchPeriodMonth { get; set; }
    public short? SrchPeriodYear { get; set; }
    public DateTime? SrchFromDate { get; set; }
    public DateTime? SrchToDate { get; set; }
    public int? SrchAbate { get; set; }
}
