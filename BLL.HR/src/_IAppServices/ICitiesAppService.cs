using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Cities application service
    /// </summary>
    public interface ICitiesAppService : ILogData
    {
        /// <summary>
        /// get Cities by Id
        /// </summary>
        CitiesDto GetById(int id);
        /// <summary>
        /// get all Cities.
        /// </summary>
        IList<CitiesGridDto> GetAll();
        /// <summary>
        /// Get all Cities by search
        /// </summary>
        PagingResult<CitiesGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<CitiesListDto> GetList();
        /// <summary>
        /// Save Cities
        /// </summary>
        /// <param name="model">Cities model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(CitiesDto model, int? id = null);
        /// <summary>
        /// Remove Cities by Id
        /// </summary>
        int Remove(int id);
        /// <summary>
        /// This is fully qualified because Models.HR.BasicData is not imported in this file. It
        /// returns every group bus direction, with no paging.
        /// </summary>
        IList<Models.HR.BasicData.GroupBusDirectionListDto> GetGroupBusDirectionAll();

        /// <summary>
        /// The next serial is returned as text, while city ids are int.
        /// </summary>
        string GetNextSerial();
    }
}
