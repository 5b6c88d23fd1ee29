/*
 * Read-only repository contract over class entities with int ids: fetch by id, fetch all, get a
 * queryable, or search by a predicate expression.
 */
using System.Linq.Expressions;

namespace DAL.HR.IRepositories
{
    public interface IGenericReadRepository<T> where T : class
    {
        T GetById(int id);
        IEnumerable<T> GetAll();

        #region Get Queryable
        IQueryable<T> GetAllAsQueryable();
        #endregion

        IEnumerable<T> Find(Expression<Func<T, bool>> expression);
    }
}
