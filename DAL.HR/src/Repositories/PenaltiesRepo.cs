/*
 * Stores, edits, lists and searches penalty rows through the EF context. Add, Edit and Remove only
 * stage changes on the context, which must be saved for them to reach the database. Searching
 * builds one query: either field filters or a quick text search, followed by ordering, and the
 * caller runs the query itself.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.IRepositories;
using DAL.HR.Model;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.HR.Repositories;

public class PenaltiesRepo : IPenaltiesRepo<Penalties>
{
    private HRContext _context;
    public PenaltiesRepo(HRContext context)
    {
        _context = context;
    }
    /// <summary>
    /// Only stages the insert; nothing here saves it.
    /// </summary>
    public void Add(Entities.Penalties entity)
    {
        _context.Penalties.Add(entity);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
            return;

        if (_context == null)
            return;
        _context.Dispose();
        _context = null;
    }

    /// <summary>
    /// Copies the incoming values onto the tracked row but keeps its CreatedBy and CreationDate, so
    /// an edit never changes who created the penalty. An unknown code leaves original null, and the
    /// Entry call then throws.
    /// </summary>
    public void Edit(Penalties entity)
    {
        Penalties original = _context.Penalties.FirstOrDefault(e => e.EmployeePenaltyCode == entity.EmployeePenaltyCode);
        // The audit reference is loaded explicitly because the plain query above does not bring it
        // in.
        _context.Entry(original).Reference(p => p.AuditNavigation).Load();
        entity.AuditNavigation.CreatedBy = original.AuditNavigation.CreatedBy;
        entity.AuditNavigation.CreationDate = original.AuditNavigation.CreationDate;

        _context.Entry(original).CurrentValues.SetValues(entity);
        _context.Entry(original.AuditNavigation).CurrentValues.SetValues(entity.AuditNavigation);
    }

    public List<Penalties> GetAll()
    {
        return _context.Penalties.AsNoTracking().ToList();
    }
    public IQueryable<Penalties> GetAllAsQueryable()
    {
        return _context.Penalties.AsNoTracking().AsQueryable();
    }

    public Penalties GetById(int id)
    {
        // This query is tracked, so a row read here can be changed or removed and then saved.
        return _context.Penalties.FirstOrDefault(p => p.EmployeePenaltyCode == id);       
    }

    public IQueryable<Penalties> GetAllPenaltiesSearchAsQueryable(SearchPenaltiesModel search)
    { 
        // Paged requests get a Date descending sort column set on the search model.
        if (search.PagingRequest != null)
        {
            search.SetSortByCustomColumn("Date", SortDirection.Descending);
        }

        var lstEntities = _context.Penalties.AsNoTracking().AsQueryable();
        if (!search.IsQuickSearch)
        {
            lstEntities = lstEntities.WhereIf(search.ShrEmployeeCode.HasValue, p => p.EmployeeCode == search.ShrEmployeeCode)
               .WhereIf(search.ShrPenaltyCode.HasValue, p => p.PenaltyCode == search.ShrPenaltyCode)
               .WhereIf(search.SrchPeriodMonth.HasValue, p => p.Period == search.SrchPeriodMonth)
               .WhereIf(search.SrchPeriodYear.HasValue, p => p.PYear == search.SrchPeriodYear)
               .WhereIf(search.SrchFromDate.HasValue, p => p.Date >= search.SrchFromDate.Value.Date)
               .WhereIf(search.SrchToDate.HasValue, p => p.Date <= search.SrchToDate.Value.Date);
            // A value of 1 selects penalties whose expiration date is before today in UTC; any
            // other value selects those with no expiration date or one that has not yet passed.
            if (search.SrchAbate.HasValue)
            {
                var today = DateTime.UtcNow.Date;

                lstEntities = search.SrchAbate.Value == 1
                  ? lstEntities.Where(p => p.ExpirationDate.HasValue && p.ExpirationDate.Value.Date < today)
                  : lstEntities.Where(p => !p.ExpirationDate.HasValue || p.ExpirationDate.Value.Date >= today);

            }

            lstEntities = lstEntities.AsQueryable();

        }
        else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
        {
            lstEntities = ApplyQuickSearch(search, lstEntities);
        }

        // The second ordering call replaces the first, so rows come sorted by employee code
        // descending.
        lstEntities = lstEntities.OrderBy(p => p.Date).OrderByDescending(p => p.EmployeeCode);


        return lstEntities;
    }

    /// <summary>
    /// Matches the text as a substring of the employee's and the creator's or modifier's names in
    /// either language, or of the amount, employee code, serial or period in text form.
    /// </summary>
    private static IQueryable<Penalties> ApplyQuickSearch(SearchPenaltiesModel search, IQueryable<Penalties> lstEntities)
    {
        lstEntities = lstEntities.WhereIf(!string.IsNullOrEmpty(search.SrchQuickSearch), p => p.EmployeeCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
              || p.EmployeeCodeNavigation.Name.Contains(search.SrchQuickSearch)
              || p.AuditNavigation.CreatorUserCodeNavigation.Name.Contains(search.SrchQuickSearch)
                || p.AuditNavigation.CreatorUserCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                || p.AuditNavigation.ModifierUserCodeNavigation.Name.Contains(search.SrchQuickSearch)
               || p.AuditNavigation.ModifierUserCodeNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
              || p.Amount!.ToString().Contains(search.SrchQuickSearch)
               || p.EmployeeCode.ToString().Contains(search.SrchQuickSearch)
              || p.Serial.ToString().Contains(search.SrchQuickSearch)
              || p.Period.ToString().Contains(search.SrchQuickSearch));


        return lstEntities;
    }

    /// <summary>
    /// Only stages the delete; the entity must be one that the context tracks or can attach.
    /// </summary>
    public void Remove(Penalties entity)
    {
        _context.Penalties.Remove(entity);
    }
}
