using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// BusDirections application service
    /// </summary>
    public interface IBusDirectionsAppService : ILogData
    {
        /// <summary>
        /// get BusDirections by Id
        /// </summary>
        BusDirectionsListDto GetById(int id);
        /// <summary>
        /// get all BusDirections.
        /// </summary>
        IList<BusDirectionsGridDto> GetAll();
        /// <summary>
        /// Get all BusDirections by search
        /// </summary>
        PagingResult<BusDirectionsGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<BusDirectionsListDto> GetList();
        /// <summary>
        /// Save BusDirections
        /// </summary>
        /// <param name="model">BusDirections model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(BusDirectionsDto model, int? id = null);
        /// <summary>
        /// Remove BusDirections by Id
        /// </summary>
        int Remove(int id);
    }
}
