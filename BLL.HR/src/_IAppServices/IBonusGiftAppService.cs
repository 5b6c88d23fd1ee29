using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// BonusGift application service
    /// </summary>
    public interface IBonusGiftAppService : ILogData
    {
        /// <summary>
        /// get BonusGift by Id
        /// </summary>
        BonusGiftDto GetById(int id);
        /// <summary>
        /// get all BonusGift.
        /// </summary>
        IList<BonusGiftGridDto> GetAll();
        /// <summary>
        /// Get all BonusGift by search
        /// </summary>
        PagingResult<BonusGiftGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<BonusGiftListDto> GetList();
        /// <summary>
        /// Save BonusGift
        /// </summary>
        /// <param name="model">BonusGift model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(BonusGiftDto model, int? id = null);
        /// <summary>
        /// Remove BonusGift by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while BonusGift ids are int.
        /// </summary>
        string GetNextSerial();
    }
}
