/*
 * Declares the insurance type service keyed by byte id, with paged search over an
 * InsuranceTypeAPiSearchDto and a GetNextSerial that returns a string.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.BasicData.HumanResource;

public interface IInsuranceTypeAppService : ILogData
{
    InsuranceTypeDto GetById(byte id);
    IList<InsuranceTypeDto> GetAll();
    PagingResult<InsuranceTypeGridDto> GetAllSearch(InsuranceTypeAPiSearchDto search);
    IList<InsuranceTypeListDto> GetList();
    int Save(InsuranceTypeDto model, byte? id = null);
    int Remove(byte id);
    string GetNextSerial();
}
