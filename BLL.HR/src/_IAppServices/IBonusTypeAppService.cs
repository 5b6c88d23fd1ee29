using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// BonusType application service
    /// </summary>
    public interface IBonusTypeAppService : ILogData
    {
        /// <summary>
        /// get BonusType by Id
        /// </summary>
        BonusTypeListDto GetById(int id);
        /// <summary>
        /// get all BonusType.
        /// </summary>
        IList<BonusTypeGridDto> GetAll();
        /// <summary>
        /// Get all BonusType by search
        /// </summary>
        PagingResult<BonusTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<BonusTypeListDto> GetList();
        /// <summary>
        /// Save BonusType
        /// </summary>
        /// <param name="model">BonusType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(BonusTypeDto model, int? id = null);
        /// <summary>
        /// Remove BonusType by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text. Note that GetById returns the list-shaped DTO, not
        /// BonusTypeDto.
        /// </summary>
        string GetNextSerial();
    }
}
