using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// CentralVacationType application service
    /// </summary>
    public interface ICentralVacationTypeAppService : ILogData
    {
        /// <summary>
        /// get CentralVacationType by Id
        /// </summary>
        CentralVacationTypeDto GetById(int id);
        /// <summary>
        /// get all CentralVacationType.
        /// </summary>
        IList<CentralVacationTypeGridDto> GetAll();
        /// <summary>
        /// Get all CentralVacationType by search
        /// </summary>
        PagingResult<CentralVacationTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<CentralVacationTypeListDto> GetList();
        /// <summary>
        /// Save CentralVacationType
        /// </summary>
        /// <param name="model">CentralVacationType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(CentralVacationTypeDto model, int? id = null);
        /// <summary>
        /// Remove CentralVacationType by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while CentralVacationType ids and Save's optional
        /// id are int.
        /// </summary>
        string GetNextSerial();
    }
}
