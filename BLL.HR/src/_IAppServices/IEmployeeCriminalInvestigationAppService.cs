using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Application service interface for EmployeeCriminalInvestigation.
    /// </summary>
    public interface IEmployeeCriminalInvestigationAppService : ILogData
    {
        /// <summary>
        /// Gets an EmployeeCriminalInvestigation record by its ID.
        /// </summary>
        /// <param name="id">The ID of the EmployeeCriminalInvestigation record.</param>
        /// <returns>The EmployeeCriminalInvestigation DTO.</returns>
        EmployeeCriminalInvestigationDto GetById(int id);

        /// <summary>
        /// Gets all EmployeeCriminalInvestigation records.
        /// </summary>
        /// <returns>A list of EmployeeCriminalInvestigation grid DTOs.</returns>
        IList<EmployeeCriminalInvestigationGridDto> GetAll();

        /// <summary>
        /// Gets all EmployeeCriminalInvestigation records based on search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paginated result of EmployeeCriminalInvestigation grid DTOs.</returns>
        PagingResult<EmployeeCriminalInvestigationGridDto> GetAllSearch(EmployeeCriminalInvestigationSearchDto search);

        /// <summary>
        /// Saves an EmployeeCriminalInvestigation record.
        /// </summary>
        /// <param name="model">The EmployeeCriminalInvestigation DTO to save.</param>
        /// <param name="id">The ID of the EmployeeCriminalInvestigation record to update, or null to create a new one.</param>
        int Save(EmployeeCriminalInvestigationSaveDto model, int? id = null);

        /// <summary>
        /// Removes an EmployeeCriminalInvestigation record by its ID.
        /// </summary>
        /// <param name="id">The ID of the EmployeeCriminalInvestigation record to remove.</param>
        int Remove(int id);
    }
}
