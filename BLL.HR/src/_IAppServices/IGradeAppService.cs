using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Grade application service
    /// </summary>
    public interface IGradeAppService : ILogData
    {
        /// <summary>
        /// get Grade by Id
        /// </summary>
        GradeListDto GetById(int id);
        /// <summary>
        /// get all Grade.
        /// </summary>
        IList<GradeGridDto> GetAll();
        /// <summary>
        /// Get all Grade by search
        /// </summary>
        PagingResult<GradeGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<GradeListDto> GetList();
        /// <summary>
        /// Save Grade
        /// </summary>
        /// <param name="model">Grade model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(GradeDto model, int? id = null);
        /// <summary>
        /// Remove Grade by Id
        /// </summary>
        int Remove(int id);

        /// <summary>
        /// The next serial is returned as text, while grade ids are int. GetById returns
        /// GradeListDto.
        /// </summary>
        string GetNextSerial();
    }
}
