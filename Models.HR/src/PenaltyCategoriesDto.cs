/*
 * Penalty category DTOs: the grid row is reused unchanged as the list DTO and extended with Audit
 * for saving.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class PenaltyCategoriesGridDto
{
    public int PenaltyCategoryCode { get; set; }
    public string PenaltyCategoriesSerial { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool? Closed { get; set; }
}

public class PenaltyCategoriesListDto : PenaltyCategoriesGridDto { }

public class PenaltyCategoriesDto : PenaltyCategoriesGridDto
{
    public CreateModifyDto Audit { get; set; }
}
