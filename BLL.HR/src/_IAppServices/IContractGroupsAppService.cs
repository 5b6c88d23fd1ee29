using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// ContractGroups application service
    /// </summary>
    public interface IContractGroupsAppService : ILogData
    {
        /// <summary>
        /// get ContractGroups by Id
        /// </summary>
        SubContractGroupsDto GetById(int id);
        /// <summary>
        /// get all ContractGroups.
        /// </summary>
        IList<SubContractGroupsGridDto> GetAll();
        /// <summary>
        /// Get all ContractGroups by search
        /// </summary>
        PagingResult<SubContractGroupsGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<SubContractGroupsListDto> GetList();
        /// <summary>
        /// Save ContractGroups
        /// </summary>
        /// <param name="model">ContractGroups model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(SubContractGroupsDto model, int? id = null);
        /// <summary>
        /// Remove ContractGroups by Id
        /// </summary>
        int Remove(int id);
    }
}
