using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// FineSpecialization application service
    /// </summary>
    public interface IFineSpecializationAppService : ILogData
    {
        /// <summary>
        /// get FineSpecialization by Id
        /// </summary>
        FineSpecializationListDto GetById(int id);
        /// <summary>
        /// get all FineSpecialization.
        /// </summary>
        IList<FineSpecializationGridDto> GetAll();
        /// <summary>
        /// Get all FineSpecialization by search
        /// </summary>
        PagingResult<FineSpecializationGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<FineSpecializationListDto> GetList();
        /// <summary>
        /// Save FineSpecialization
        /// </summary>
        /// <param name="model">FineSpecialization model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(FineSpecializationDto model, int? id = null);
        /// <summary>
        /// Remove FineSpecialization by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while FineSpecialization ids are int. GetById
        /// returns the list-shaped DTO.
        /// </summary>
        string GetNextSerial();
    }
}
