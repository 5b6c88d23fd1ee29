using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// DayRate application service
    /// </summary>
    public interface IDayRateAppService : ILogData
    {
        /// <summary>
        /// get DayRate by Id
        /// </summary>
        DayRateDto GetById(byte id);
        /// <summary>
        /// get all DayRate.
        /// </summary>
        IList<DayRateGridDto> GetAll();
        /// <summary>
        /// Get all DayRate by search
        /// </summary>
        PagingResult<DayRateGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<DayRateListDto> GetList();
        /// <summary>
        /// Save DayRate
        /// </summary>
        /// <param name="model">DayRate model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(DayRateDto model, byte? id = null);
        /// <summary>
        /// Remove DayRate by Id
        /// </summary>
        int Remove(byte id);

        /// <summary>
        /// The next serial is returned as text, while DayRate ids are byte.
        /// </summary>
        string GetNextSerial();
        /// <summary>
        /// Returns the label list with the same list DTO that GetList uses.
        /// </summary>
        IList<DayRateListDto> GetDayRateLabelList();
    }
}
