using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Guest application service
    /// </summary>
    public interface IGuestAppService : ILogData
    {
        /// <summary>
        /// get Guest by Id
        /// </summary>
        GuestListDto GetById(byte id);
        /// <summary>
        /// get all Guest.
        /// </summary>
        IList<GuestGridDto> GetAll();
        /// <summary>
        /// Get all Guest by search
        /// </summary>
        PagingResult<GuestGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<GuestListDto> GetList();
        /// <summary>
        /// Save Guest
        /// </summary>
        /// <param name="model">Guest model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(GuestDto model, byte? id = null);
        /// <summary>
        /// Remove Guest by Id
        /// </summary>
        int Remove(byte id);
    }
}
