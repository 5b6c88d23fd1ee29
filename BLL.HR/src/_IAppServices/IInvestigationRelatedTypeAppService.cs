using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// InvestigationRelatedType application service
    /// </summary>
    public interface IInvestigationRelatedTypeAppService : ILogData
    {
        /// <summary>
        /// get InvestigationRelatedType by Id
        /// </summary>
        InvestigationRelatedTypeDto GetById(int id);
        /// <summary>
        /// get all InvestigationRelatedType.
        /// </summary>
        IList<InvestigationRelatedTypeGridDto> GetAll();
        /// <summary>
        /// Get all InvestigationRelatedType by search
        /// </summary>
        PagingResult<InvestigationRelatedTypeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<InvestigationRelatedTypeListDto> GetList();
        /// <summary>
        /// Save InvestigationRelatedType
        /// </summary>
        /// <param name="model">InvestigationRelatedType model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(InvestigationRelatedTypeDto model, int? id = null);
        /// <summary>
        /// Remove InvestigationRelatedType by Id
        /// </summary>
        int Remove(int id);
    }
}
