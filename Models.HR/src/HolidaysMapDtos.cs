using SharedKernel.Global.Dto;

namespace Models.HR;

/// <summary>
/// A row of public holidays for lists; the grid DTO has the same fields and the save DTO adds Audit.
/// </summary>
public class HolidaysMapListDto
{
    public long Serial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public DateTime? DayDate { get; set; }
    public int? MyYear { get; set; }
    public byte? ReligionCode { get; set; }
}

public class HolidaysMapGridDto : HolidaysMapListDto
{
}

public class HolidaysMapDto : HolidaysMapListDto
{
    public CreateModifyDto Audit { get; set; }
}
