/*
 * Read-write repository contract keyed by a caller-chosen id type TId. It covers reads, predicate
 * search, single and batch add or remove, edit by id, maximum-serial helpers, and fetching by a
 * list of ids.
 */
using System.Linq.Expressions;

namespace DAL.HR.IRepositories
{
    public interface IGenericRepository<T, TId> where T : class
    {
        T GetById(TId id);
        IEnumerable<T> GetAll();

        #region Get Queryable
        IQueryable<T> GetAllQueryable();
        #endregion


        IEnumerable<T> Find(Expression<Func<T, bool>> expression);
        void Add(T entity);
        void Edit(TId id, T entity);
        void AddRange(IEnumerable<T> entities);
        void Remove(T entity);
        void RemoveRange(IEnumerable<T> entities);
        /// <summary>
        /// This method takes a Func that returns the serial as a string, while
        /// GetIntMaxSerialNumber takes an int column; both return int.
        /// </summary>
        int GetMaxSerialNumber(Func<T, string> serialColumn);
        int GetIntMaxSerialNumber(Func<T, int> serialColumn);
        /// <summary>
        /// The id column is given by property name as a string, so a misspelt name is not caught at
        /// compile time.
        /// </summary>
        List<T> GetByIds(IEnumerable<TId> ids, string idPropertyName);
    }
}
