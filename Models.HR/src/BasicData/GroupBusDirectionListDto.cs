namespace Models.HR.BasicData;

/// <summary>
/// A row of group bus directions for selection lists.
/// </summary>
public class GroupBusDirectionListDto
{
    public int GroupBusDirectionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
