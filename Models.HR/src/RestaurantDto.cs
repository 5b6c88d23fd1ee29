/*
 * Restaurant DTOs: the list shape holds the code and both names, and the full DTO adds the audit
 * stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class RestaurantListDto
{
    public int RestaurantCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class RestaurantDto : RestaurantListDto
{
    public CreateModifyDto Audit { get; set; }
}
