using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// BankAccountType application service
    /// </summary>
    public interface IBankAccountTypeAppService : ILogData
    {
        /// <summary>
        /// get BankAccountType by Id
        /// </summary>
        BankAccountTypeListDto GetById(int id);
        /// <summary>
        /// get all BankAccountType.
        /// </summary>
        IList<BankAccountTypeGridDto> GetAll();
        /// <summary>
        /// Get all BankAccountType by search
        /// </summary>
        PagingResult<BankAccountTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<BankAccountTypeListDto> GetList();
        /// <summary>
        /// Save BankAccountType
        /// </summary>
        /// <param name="model">BankAccountType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(BankAccountTypeDto model, int? id = null);
        /// <summary>
        /// Remove BankAccountType by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while this service's record ids are int.
        /// </summary>
        string GetNextSerial();
    }
}
