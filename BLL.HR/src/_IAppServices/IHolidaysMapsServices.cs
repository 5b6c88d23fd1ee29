using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// HolidaysMaps application service interface.
    /// </summary>
    public interface IHolidaysMapsServices : ILogData
    {
        /// <summary>
        /// Gets a HolidaysMap record by its identifier.
        /// </summary>
        /// <param name="id">The identifier of the HolidaysMap record.</param>
        /// <returns>The HolidaysMap data transfer object.</returns>
        HolidaysMapListDto GetById(long id);

        /// <summary>
        /// Gets all HolidaysMap records.
        /// </summary>
        /// <returns>A list of HolidaysMap grid data transfer objects.</returns>
        IList<HolidaysMapGridDto> GetAll();

        /// <summary>
        /// Searches and gets all HolidaysMap records based on the provided search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paged result of HolidaysMap grid data transfer objects.</returns>
        PagingResult<HolidaysMapGridDto> GetAllSearch(HRSearchDto search);

        /// <summary>
        /// Gets a list of HolidaysMap records.
        /// </summary>
        /// <returns>A list of HolidaysMap data transfer objects.</returns>
        IList<HolidaysMapListDto> GetList();

        /// <summary>
        /// Saves a HolidaysMap record.
        /// </summary>
        /// <param name="model">The HolidaysMap data transfer object to save.</param>
        /// <param name="id">The identifier of the HolidaysMap record to update, or null to add a new record.</param>
        /// <returns>The status code indicating the result of the operation.</returns>
        int Save(HolidaysMapDto model, long? id = null);

        /// <summary>
        /// Removes a HolidaysMap record by its identifier.
        /// </summary>
        /// <param name="id">The identifier of the HolidaysMap record to remove.</param>
        /// <returns>The status code indicating the result of the operation.</returns>
        int Remove(long id);
    }
}
