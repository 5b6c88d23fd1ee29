using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// DocumentsTypes application service
    /// </summary>
    public interface IDocumentsTypesAppService : ILogData
    {
        /// <summary>
        /// get DocumentsTypes by Id
        /// </summary>
        DocumentsTypesListDto GetById(byte id);
        /// <summary>
        /// get all DocumentsTypes.
        /// </summary>
        IList<DocumentsTypesGridDto> GetAll();
        /// <summary>
        /// Get all DocumentsTypes by search
        /// </summary>
        PagingResult<DocumentsTypesGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<DocumentsTypesListDto> GetList();
        /// <summary>
        /// Save DocumentsTypes
        /// </summary>
        /// <param name="model">DocumentsTypes model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(DocumentsTypesDto model, int? id = null);
        /// <summary>
        /// Remove DocumentsTypes by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// GetById takes a byte while Save and Remove take int. Any id read back through GetById
        /// must therefore fit in 0 to 255.
        /// </summary>
        string GetNextSerial();
    }
}
