/*
 * Declares get, list, quick paged search, save and remove for promotion reasons keyed by byte id;
 * GetAll and GetList both return PromotionReasonListDto.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IPromotionReasonAppService : ILogData
{
    PromotionReasonDto GetById(byte id);
    IList<PromotionReasonListDto> GetAll();
    PagingResult<PromotionReasonGridDto> GetAllSearch(QuickSearchDto search);
    IList<PromotionReasonListDto> GetList();
    int Save(PromotionReasonDto model, byte? id = null);
    int Remove(byte id);
}
