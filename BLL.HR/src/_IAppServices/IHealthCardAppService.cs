using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Application service interface for HealthCard.
    /// </summary>
    public interface IHealthCardAppService : ILogData
    {
        /// <summary>
        /// Gets a HealthCard record by its ID.
        /// </summary>
        /// <param name="id">The ID of the HealthCard record.</param>
        /// <returns>The HealthCard DTO.</returns>
        HealthCardDto GetById(int id);

        /// <summary>
        /// Gets all HealthCard records.
        /// </summary>
        /// <returns>A list of HealthCard grid DTOs.</returns>
        IList<HealthCardGridDto> GetAll();

        /// <summary>
        /// Gets all HealthCard records based on search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paginated result of HealthCard grid DTOs.</returns>
        PagingResult<HealthCardGridDto> GetAllSearch(HealthCardSearchDto search);

        /// <summary>
        /// Saves a HealthCard record.
        /// </summary>
        /// <param name="model">The HealthCard DTO to save.</param>
        /// <param name="id">The ID of the HealthCard record to update, or null to create a new one.</param>
        int Save(HealthCardSaveDto model, int? id);

        /// <summary>
        /// Removes a HealthCard record by its ID.
        /// </summary>
        /// <param name="id">The ID of the HealthCard record to remove.</param>
        int Remove(int id);
    }
}
