/*
 * Declares the social insurance job service, keyed by a string id in GetById, Remove and Save's
 * optional id, unlike the int- and byte-keyed services beside it; searching pages through a
 * QuickSearchDto.
 */
using DAL.HR;
using Models.HR.BasicData.HumanResource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.BasicData.HumanResource;

public interface ISocialInsuranceJobAppService : ILogData
{
    SocialInsuranceJobListDto GetById(string id);
    IList<SocialInsuranceJobGridDto> GetAll();
    
    PagingResult<SocialInsuranceJobGridDto> GetAllSearch(QuickSearchDto search);

    IList<SocialInsuranceJobListDto> GetList();
    int Save(SocialInsuranceJobDto model, string? id = null);
    int Remove(string id);
}
