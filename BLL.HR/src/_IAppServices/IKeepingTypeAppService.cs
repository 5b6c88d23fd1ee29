using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// KeepingType application service
    /// </summary>
    public interface IKeepingTypeAppService : ILogData
    {
        /// <summary>
        /// get KeepingType by Id
        /// </summary>
        KeepingTypeDto GetById(int id);
        /// <summary>
        /// get all KeepingType.
        /// </summary>
        IList<KeepingTypeGridDto> GetAll();
        /// <summary>
        /// Get all KeepingType by search
        /// </summary>
        PagingResult<KeepingTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<KeepingTypeListDto> GetList();
        /// <summary>
        /// Save KeepingType
        /// </summary>
        /// <param name="model">KeepingType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(KeepingTypeDto model, int? id = null);
        /// <summary>
        /// Remove KeepingType by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while KeepingType ids are int.
        /// </summary>
        string GetNextSerial();
    }
}
