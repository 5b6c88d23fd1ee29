/*
 * Declares get, list, quick paged search, save and remove for restaurants keyed by int id; the
 * paged search yields RestaurantListDto rows.
 */
using DAL.HR;
using Models.HR;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices;

public interface IRestaurantAppService : ILogData
{
    RestaurantDto GetById(int id);
    IList<RestaurantDto> GetAll();
    PagingResult<RestaurantListDto> GetAllSearch(QuickSearchDto search);
    IList<RestaurantListDto> GetList();
    int Save(RestaurantDto model, int? id = null);
    int Remove(int id);
}
