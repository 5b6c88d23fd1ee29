namespace DAL.HR.IRepositories
{
    /// <summary>
    /// The generic contract for entities whose audit stamp is held in AuditNavigation.
    /// </summary>
    public interface IGenericAuditNavigationRepository<T, TId> : IGenericRepository<T, TId> where T : class
    {
    }
}
