using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Application service interface for EmployeeHealthIDCard.
    /// </summary>
    public interface IEmployeeHealthIDCardAppService : ILogData
    {
        /// <summary>
        /// Gets an EmployeeHealthIDCard record by its ID.
        /// </summary>
        /// <param name="id">The ID of the EmployeeHealthIDCard record.</param>
        /// <returns>The EmployeeHealthIDCard DTO.</returns>
        EmployeeHealthIDCardDto GetById(int id);

        /// <summary>
        /// Gets all EmployeeHealthIDCard records.
        /// </summary>
        /// <returns>A list of EmployeeHealthIDCard grid DTOs.</returns>
        IList<EmployeeHealthIDCardGridDto> GetAll();

        /// <summary>
        /// Gets all EmployeeHealthIDCard records based on search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paginated result of EmployeeHealthIDCard grid DTOs.</returns>
        PagingResult<EmployeeHealthIDCardGridDto> GetAllSearch(EmployeeHealthIDCardSearchDto search);

        /// <summary>
        /// Saves an EmployeeHealthIDCard record.
        /// </summary>
        /// <param name="model">The EmployeeHealthIDCard DTO to save.</param>
        /// <param name="id">The ID of the EmployeeHealthIDCard record to update, or null to create a new one.</param>
        int Save(EmployeeHealthIDCardSaveDto model, int? id = null);

        /// <summary>
        /// Removes an EmployeeHealthIDCard record by its ID.
        /// </summary>
        /// <param name="id">The ID of the EmployeeHealthIDCard record to remove.</param>
        int Remove(int id);
    }
}
