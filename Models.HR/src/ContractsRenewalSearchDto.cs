using SharedKernel.Global.Dto;

namespace Models.HR;

public class ContractsRenewalSearchDto : QuickSearchDto
{
    public int? SrchUserId { get; set; }
    public int? ShrEmployeeCode { get; set; }
    public int? SrcContractOldCode { get; set; }
    public int? SrcContractNewCode { get; set; }
    /// <summary>
    /// 0 keeps undocumented renewals, any other value documented ones.
    /// </summary>
    public byte? SrchGetDocumentationDone { get; set; }
}
