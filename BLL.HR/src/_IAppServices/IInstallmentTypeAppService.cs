using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// InstallmentType application service
    /// </summary>
    public interface IInstallmentTypeAppService : ILogData
    {
        /// <summary>
        /// get InstallmentType by Id
        /// </summary>
        InstallmentTypeDto GetById(int id);
        /// <summary>
        /// get all InstallmentType.
        /// </summary>
        IList<InstallmentTypeGridDto> GetAll();
        /// <summary>
        /// Get all InstallmentType by search
        /// </summary>
        PagingResult<InstallmentTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<InstallmentTypeListDto> GetList();
        /// <summary>
        /// Save InstallmentType
        /// </summary>
        /// <param name="model">InstallmentType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(InstallmentTypeDto model, int? id = null);
        /// <summary>
        /// Remove InstallmentType by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while InstallmentType ids are int.
        /// </summary>
        string GetNextSerial();
    }
}
