using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// HealthInsuranceType application service
    /// </summary>
    public interface IHealthInsuranceTypeAppService : ILogData
    {
        /// <summary>
        /// get HealthInsuranceType by Id
        /// </summary>
        HealthInsuranceTypeDto GetById(int id);
        /// <summary>
        /// get all HealthInsuranceType.
        /// </summary>
        IList<HealthInsuranceTypeGridDto> GetAll();
        /// <summary>
        /// Get all HealthInsuranceType by search
        /// </summary>
        PagingResult<HealthInsuranceTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<HealthInsuranceTypeListDto> GetList();
        /// <summary>
        /// Save HealthInsuranceType
        /// </summary>
        /// <param name="model">HealthInsuranceType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(HealthInsuranceTypeDto model, int? id = null);
        /// <summary>
        /// Remove HealthInsuranceType by Id
        /// </summary>
        int Remove(int id);
    }
}
