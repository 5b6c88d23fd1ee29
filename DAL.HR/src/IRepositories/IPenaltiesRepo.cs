/*
 * Penalty repository contract. Besides its domain-repository base, it declares list and id reads
 * and two queryables, one of them filtered by a SearchPenaltiesModel. Both queryables return
 * Penalties whatever TPenalties is.
 */
using DAL.HR.Entities;
using DAL.HR.Model;
using DALTATO.ArchitectureBase.IRepositories;

namespace DAL.HR.IRepositories
{
    public interface IPenaltiesRepo<TPenalties> : IDisposable, IDomainRepository<TPenalties>
    {

        List<TPenalties> GetAll();
        TPenalties GetById(int id);

        #region Get Queryable 
        IQueryable<Penalties> GetAllPenaltiesSearchAsQueryable(SearchPenaltiesModel search);
        IQueryable<Penalties> GetAllAsQueryable();
        #endregion
    }
}
