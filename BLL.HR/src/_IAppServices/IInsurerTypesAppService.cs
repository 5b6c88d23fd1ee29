using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// InsurerTypes application service
    /// </summary>
    public interface IInsurerTypesAppService : ILogData
    {
        /// <summary>
        /// get InsurerTypes by Id
        /// </summary>
        InsurerListDto GetById(byte id);
        /// <summary>
        /// get all InsurerTypes.
        /// </summary>
        IList<InsurerGridDto> GetAll();
        /// <summary>
        /// Get all InsurerTypes by search
        /// </summary>
        PagingResult<InsurerGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<InsurerListDto> GetList();
        /// <summary>
        /// Save InsurerTypes
        /// </summary>
        /// <param name="model">InsurerTypes model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(InsurerDto model, int? id = null);
        /// <summary>
        /// Remove InsurerTypes by Id
        /// </summary>
        int Remove(int id);
    }
}
