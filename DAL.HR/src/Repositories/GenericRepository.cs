using System.Linq.Expressions;
using DAL.HR.ApplicationContext;
using DAL.HR.IRepositories;
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global.Entities;

namespace DAL.HR.Repositories
{
    /// <summary>
    /// One repository over HRContext for every entity without its own. Writes only stage; the unit
    /// of work saves them. With keepCreation, Edit keeps the stored CreatedBy and CreationDate of
    /// the entity's owned audit stamp (Audit or AuditNavigation).
    /// </summary>
    public class GenericRepository<T, TId> : IGenericAuditRepository<T, TId>, IGenericAuditNavigationRepository<T, TId>, IGenericReadRepository<T> where T : class
    {
        private readonly HRContext _context;
        private readonly DbSet<T> _set;
        private readonly bool _keepCreation;

        public GenericRepository(HRContext context, bool keepCreation = false)
        {
            _context = context;
            _set = context.Set<T>();
            _keepCreation = keepCreation;
        }

        /// <summary>
        /// Tracked, with its collections loaded, so it can be shown, edited or removed with them.
        /// Null when no row has this key.
        /// </summary>
        public T GetById(TId id) => Load(_set.Find(id));

        T IGenericReadRepository<T>.GetById(int id) => Load(_set.Find(id));

        private T Load(T entity)
        {
            if (entity != null)
                foreach (var collection in _context.Entry(entity).Collections)
                    collection.Load();
            return entity;
        }

        public IEnumerable<T> GetAll() => _set.AsNoTracking().ToList();

        public IQueryable<T> GetAllQueryable() => _set.AsNoTracking();

        public IQueryable<T> GetAllAsQueryable() => _set.AsNoTracking();

        public IEnumerable<T> Find(Expression<Func<T, bool>> expression) => _set.AsNoTracking().Where(expression).ToList();

        public void Add(T entity) => _set.Add(entity);

        public void AddRange(IEnumerable<T> entities) => _set.AddRange(entities);

        /// <summary>
        /// Copies the incoming values, owned audit stamp included, onto the stored row with key id;
        /// the key the incoming entity carries is not copied.
        /// </summary>
        public void Edit(TId id, T entity)
        {
            var entry = _context.Entry(_set.Find(id) ?? throw new DALTATO.Exceptions.CustomException(SharedKernel.Global.Resource.CommonRes.NotExistdata));
            var values = _context.Entry(entity).CurrentValues.Clone();
            foreach (var key in entry.Metadata.FindPrimaryKey().Properties)
                values[key] = entry.CurrentValues[key];
            entry.CurrentValues.SetValues(values);
            foreach (var owned in entry.References.Where(r => r.Metadata.TargetEntityType.IsOwned() && r.TargetEntry != null))
            {
                var incoming = owned.Metadata.PropertyInfo?.GetValue(entity);
                if (incoming == null || ReferenceEquals(incoming, owned.CurrentValue))
                    continue;
                var stored = owned.TargetEntry.CurrentValues.Clone();
                owned.TargetEntry.CurrentValues.SetValues(incoming);
                if (_keepCreation)
                    foreach (var name in new[] { nameof(Audit.CreatedBy), nameof(Audit.CreationDate) })
                        owned.TargetEntry.Property(name).CurrentValue = stored[name];
            }
        }

        public void Remove(T entity) => _set.Remove(entity);

        public void RemoveRange(IEnumerable<T> entities) => _set.RemoveRange(entities);

        /// <summary>
        /// The highest serial that reads as a whole number, 0 when there is none.
        /// </summary>
        public int GetMaxSerialNumber(Func<T, string> serialColumn)
            => _set.AsNoTracking().AsEnumerable().Select(p => int.TryParse(serialColumn(p), out var serial) ? serial : 0).DefaultIfEmpty().Max();

        public int GetIntMaxSerialNumber(Func<T, int> serialColumn) => _set.AsNoTracking().AsEnumerable().Select(serialColumn).DefaultIfEmpty().Max();

        public List<T> GetByIds(IEnumerable<TId> ids, string idPropertyName)
            => _set.AsNoTracking().Where(p => ids.Contains(EF.Property<TId>(p, idPropertyName))).ToList();
    }
}
