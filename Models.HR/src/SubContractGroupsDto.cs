/*
 * Sub-contract group DTOs: the grid row holds the code, both names, the Closed flag and MDT, and
 * the full DTO adds the audit stamp.
 */
using SharedKernel.Global.Dto;

namespace Models.HR;

public class SubContractGroupsGridDto
{
    public int SubContractGroupCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    /// <summary>
    /// Because it is nullable, this flag can be unset as well as true or false.
    /// </summary>
    public bool? Closed { get; set; }
    public DateTime MDT { get; set; }
}

public class SubContractGroupsListDto : SubContractGroupsGridDto { }

public class SubContractGroupsDto : SubContractGroupsGridDto
{
    public CreateModifyDto Audit { get; set; }
}
