using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{

    /// <summary>
    /// Application service interface for Keeping.
    /// </summary>
    public interface IKeepingAppService : ILogData
    {
        /// <summary>
        /// Gets a Keeping record by its ID.
        /// </summary>
        /// <param name="id">The ID of the Keeping record.</param>
        /// <returns>The Keeping DTO.</returns>
        KeepingDto GetById(int id);

        /// <summary>
        /// Gets all Keeping records.
        /// </summary>
        /// <returns>A list of Keeping grid DTOs.</returns>
        IList<KeepingGridDto> GetAll();

        /// <summary>
        /// Gets all Keeping records based on search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paginated result of Keeping grid DTOs.</returns>
        PagingResult<KeepingGridDto> GetAllSearch(KeepingSearchDto search);

        /// <summary>
        /// Saves a Keeping record.
        /// </summary>
        /// <param name="model">The Keeping DTO to save.</param>
        /// <param name="id">The ID of the Keeping record to update, or null to create a new one.</param>
        int Save(KeepingSaveDto model, int? id = null);

        /// <summary>
        /// Removes a Keeping record by its ID.
        /// </summary>
        /// <param name="id">The ID of the Keeping record to remove.</param>
        int Remove(int id);

        /// <summary>
        /// The next serial is an int here, unlike the string serials most master-data services
        /// return.
        /// </summary>
        int GetNextSerial();

        /// <summary>
        /// Returns every keeping record of one employee as a plain list. GetAllSearch is the paged
        /// alternative.
        /// </summary>
        List<KeepingGridDto> GetKeepingByEmployeeCode(int employeeCode);
    }
}
