// Stands in for the maker's framework: DALTATO.ArchitectureBase.IRepositories (domain repository contract).
namespace DALTATO.ArchitectureBase.IRepositories
{
    public interface IDomainRepository<T>
    {
        void Add(T entity);
        void Edit(T entity);
        void Remove(T entity);
    }
}
