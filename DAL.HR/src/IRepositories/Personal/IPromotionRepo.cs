/*
 * Declares promotion data access: writes, predicate and SearchPromotionModel queries, old salary
 * details per promotion, and ClosePreviousOpen, which takes the acting user and date. The unit of
 * work exposes it over Promotion as PromotionRepository.
 */
using System.Linq.Expressions;
using DAL.HR.Entities;
using DAL.HR.Model;

namespace DAL.HR.IRepositories.Personal
{
    public interface IPromotionRepo<T> : IDisposable
    {
        void Add(T entity);
        void Edit(T entity);
        IQueryable<T> FindBy(Expression<Func<T, bool>> predicate);
        T GetById(int id);
        IQueryable<T> SearchPromotions(SearchPromotionModel search);
        void Remove(T entity);
        IQueryable<SalaryDetailOld> GetSalaryDetailOlds(int promotionCode);
        void ClosePreviousOpen(int? systemType, int employeeCode, int promotionCode, int actionBy, DateTime actionDate);
    }
}
