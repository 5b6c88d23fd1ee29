/*
 * Extends the quick search criteria with an optional, nullable SrchUserId.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class BasisSearchDto : QuickSearchDto
{
    public int? SrchUserId { get; set; }
}
