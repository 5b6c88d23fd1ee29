using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Faculty application service
    /// </summary>
    public interface IFacultyAppService : ILogData
    {
        /// <summary>
        /// get Faculty by Id
        /// </summary>
        FacultyListDto GetById(short id);
        /// <summary>
        /// get all Faculty.
        /// </summary>
        IList<FacultyGridDto> GetAll();
        /// <summary>
        /// Get all Faculty by search
        /// </summary>
        PagingResult<FacultyGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<FacultyListDto> GetList();
        /// <summary>
        /// Save Faculty
        /// </summary>
        /// <param name="model">Faculty model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(FacultyDto model, short? id = null);
        /// <summary>
        /// Remove Faculty by Id
        /// </summary>
        int Remove(short id);
    }
}
