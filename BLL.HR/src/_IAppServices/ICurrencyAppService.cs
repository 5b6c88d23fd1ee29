using Models.HR;
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Currency application service
    /// </summary>
    public interface ICurrencyAppService : ILogData
    {
        /// <summary>
        /// get Currency by Id
        /// </summary>
        CurrencyDto GetById(byte id);
        /// <summary>
        /// get all Currency.
        /// </summary>
        IList<CurrencyGridDto> GetAll();
        /// <summary>
        /// Get all Currency by search
        /// </summary>
        PagingResult<CurrencyGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<CurrencyListDto> GetList();
        /// <summary>
        /// Save Currency
        /// </summary>
        /// <param name="model">Currency model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(CurrencyDto model, byte? id = null);
        /// <summary>
        /// Remove Currency by Id
        /// </summary>
        int Remove(byte id);

        /// <summary>
        /// Currency ids are byte, so only 0 to 255 fit. The next serial, however, is returned as
        /// text.
        /// </summary>
        string GetNextSerial();
    }
}
