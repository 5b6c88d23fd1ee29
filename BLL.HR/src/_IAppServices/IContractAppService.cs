using System.Collections.Generic;
using Models.HR;
using DALTATO.ExtensionMethods.Paging;
using SharedKernel.Global.Dto;

namespace BLL.HR._IAppServices
{
    /// <summary>
    /// Contract application service
    /// </summary>
    public interface IContractAppService : ILogData
    {
        /// <summary>
        /// get Contract by Id
        /// </summary>
        ContractDto GetById(byte id);
        /// <summary>
        /// get all Contract.
        /// </summary>
        IList<ContractGridDto> GetAll();
        /// <summary>
        /// Get all Contract by search
        /// </summary>
        PagingResult<ContractGridDto> GetAllSearch(QuickSearchDto search);
        /// <summary>
        /// Get list with code and name.
        /// </summary>
        IList<ContractListDto> GetList();
        /// <summary>
        /// Save Contract
        /// </summary>
        /// <param name="model">Contract model</param>
        /// <param name="id">ID</param>
        /// <returns>Row affected</returns>
        int Save(ContractDto model, byte? id = null);
        /// <summary>
        /// Remove Contract by Id
        /// </summary>
        int Remove(byte id);

        /// <summary>
        /// The serial is a byte like the contract ids, so both keys stay within 0 to 255.
        /// </summary>
        byte GetNextSerial();
    }
}
