using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Application service interface for ContractRenewal.
    /// </summary>
    public interface IContractsRenewalAppService : ILogData
    {
        /// <summary>
        /// Gets a ContractRenewal record by its ID.
        /// </summary>
        /// <param name="id">The ID of the ContractRenewal record.</param>
        /// <returns>The ContractRenewal DTO.</returns>
        ContractsRenewalSaveDto GetById(int id);

        /// <summary>
        /// Gets all ContractRenewal records.
        /// </summary>
        /// <returns>A list of ContractRenewal grid DTOs.</returns>
        IList<ContractsRenewalGridDto> GetAll();

        /// <summary>
        /// Gets all ContractRenewal records based on search criteria.
        /// </summary>
        /// <param name="search">The search criteria.</param>
        /// <returns>A paginated result of ContractRenewal grid DTOs.</returns>
        PagingResult<ContractsRenewalGridDto> GetAllSearch(ContractsRenewalSearchDto search);

        /// <summary>
        /// Saves a ContractRenewal record.
        /// </summary>
        /// <param name="model">The ContractRenewal DTO to save.</param>
        /// <param name="id">The ID of the ContractRenewal record to update, or null to create a new one.</param>
        int Save(ContractsRenewalSaveDto model, int? id = null);

        /// <summary>
        /// Removes a ContractRenewal record by its ID.
        /// </summary>
        /// <param name="id">The ID of the ContractRenewal record to remove.</param>
        int Remove(int id);

        /// <summary>
        /// Saves the documentation done status for the specified contracts.
        /// </summary>
        /// <param name="contractsRenewalCodes">List of contract renewal codes.</param>
        /// <returns>Number of rows affected.</returns>
        int SaveDocumentationDone(List<int> contractsRenewalCodes, int ActionBy, DateTime ActionDate);

        /// <summary>
        /// Returns every renewal of one employee as a plain list, not a paged result. GetAllSearch
        /// serves the searched, paged view.
        /// </summary>
        List<ContractsRenewalGridDto> GetContractsRenewalByEmployeeCode(int employeeCode);
    }
}
