using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// Search input for the holidays map.
/// </summary>
public class HRSearchDto : QuickSearchDto
{
    public DateTime? SrchDayDate { get; set; }
    public int? MyYear { get; set; }
}
