using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// GeneralTerminatedReason application service
    /// </summary>
    public interface IGeneralTerminatedReasonAppService : ILogData
    {
        /// <summary>
        /// get GeneralTerminatedReason by Id
        /// </summary>
        GeneralTerminatedReasonListDto GetById(int id);
        /// <summary>
        /// get all GeneralTerminatedReason.
        /// </summary>
        IList<GeneralTerminatedReasonGridDto> GetAll();
        /// <summary>
        /// Get all GeneralTerminatedReason by search
        /// </summary>
        PagingResult<GeneralTerminatedReasonGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<GeneralTerminatedReasonListDto> GetList();
        /// <summary>
        /// Save GeneralTerminatedReason
        /// </summary>
        /// <param name="model">GeneralTerminatedReason model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(GeneralTerminatedReasonDto model, int? id = null);
        /// <summary>
        /// Remove GeneralTerminatedReason by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while GeneralTerminatedReason ids are int. GetById
        /// returns the list DTO, not the save DTO.
        /// </summary>
        string GetNextSerial();
    }
}
