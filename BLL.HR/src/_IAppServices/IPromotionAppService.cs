/*
 * Declares promotion operations: a prefilled promotion for an employee, lookup by promotion code,
 * paged search, save, remove, and a check for an open item per employee and system type.
 */
using DAL.HR;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;
using DAL.HR.Model;
using DAL.HR.Entities;

namespace BLL.HR._IAppServices;

public interface IPromotionAppService : ILogData
{
    PromotionSelectDto GetPromotionForNew(int employeeCode);
    PromotionSelectDto GetPromotion(int promotionCode);
    PagingResult<PromotionSelectDto> SearchPromotions(SearchPromotionModel search);
    /// <summary>
    /// The id defaults to 0 here, not null, and countryCode defaults to null.
    /// </summary>
    int Save(PromotionSelectDto model, int id = 0, string countryCode = null);
    /// <summary>
    /// Remove takes the acting user and date from the caller.
    /// </summary>
    int Remove(int id, int actionBy, DateTime actionDate);
    bool CheckExistingOpenItem(int employeeCode, int systemType);
}
