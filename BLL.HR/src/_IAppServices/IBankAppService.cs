using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Bank application service
    /// </summary>
    public interface IBankAppService : ILogData
    {
        /// <summary>
        /// get Bank by Id
        /// </summary>
        BankDto GetById(byte id);
        /// <summary>
        /// get all Bank.
        /// </summary>
        IList<BankGridDto> GetAll();
        /// <summary>
        /// Get all Bank by search
        /// </summary>
        PagingResult<BankGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<BankListDto> GetList();
        /// <summary>
        /// Save Bank
        /// </summary>
        /// <param name="model">Bank model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(BankDto model, byte? id = null);
        /// <summary>
        /// Remove Bank by Id
        /// </summary>
        int Remove(byte id);

        /// <summary>
        /// Bank ids are byte, so only the values 0 to 255 can be used as keys. The next serial
        /// comes back as text.
        /// </summary>
        string GetNextSerial();
        /// <summary>
        /// Returns bank file designs as a plain list with no paging or filter.
        /// </summary>
        IList<BankFileDesignDto> GetBankFileDesign();
    }
}
