namespace DAL.HR.IRepositories
{
    /// <summary>
    /// The generic contract for entities carrying an Audit stamp: Edit keeps the stored
    /// CreatedBy and CreationDate.
    /// </summary>
    public interface IGenericAuditRepository<T, TId> : IGenericRepository<T, TId> where T : class
    {
    }
}
