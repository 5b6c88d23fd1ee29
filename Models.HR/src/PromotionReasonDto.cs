/*
 * Promotion reason DTOs: IsPromotionReasons is a plain bool while SocialIncrease is nullable, and
 * the save DTO adds Audit to the grid row.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class PromotionReasonGridDto
{
    public byte PromotionReasonCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public bool IsPromotionReasons { get; set; }
    public bool? SocialIncrease { get; set; }
}

public class PromotionReasonListDto : PromotionReasonGridDto { }

public class PromotionReasonDto : PromotionReasonGridDto
{
    public CreateModifyDto Audit { get; set; }
}
