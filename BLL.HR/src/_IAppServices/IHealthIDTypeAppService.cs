using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// HealthIDType application service
    /// </summary>
    public interface IHealthIDTypeAppService : ILogData
    {
        /// <summary>
        /// get HealthIDType by Id
        /// </summary>
        HealthIDTypeDto GetById(int id);
        /// <summary>
        /// get all HealthIDType.
        /// </summary>
        IList<HealthIDTypeGridDto> GetAll();
        /// <summary>
        /// Get all HealthIDType by search
        /// </summary>
        PagingResult<HealthIDTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<HealthIDTypeListDto> GetList();
        /// <summary>
        /// Save HealthIDType
        /// </summary>
        /// <param name="model">HealthIDType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(HealthIDTypeDto model, int? id = null);
        /// <summary>
        /// Remove HealthIDType by Id
        /// </summary>
        int Remove(int id);
    }
}
