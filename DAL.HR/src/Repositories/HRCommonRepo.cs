/*
 * Reads payroll closing records through the EF context to report the last closed year, month and
 * date and the next period to close, and runs raw SQL through Dapper on the branch connection for
 * user-to-employee access checks and mobile token lookups. The closing methods all look at the
 * highest Period within a year, so a year counts as fully closed once period 12 exists. The Dapper
 * methods open their own connections and do not touch the EF context.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.IRepositories;
using Microsoft.EntityFrameworkCore;
using DALTATO.Dapper;
using System.Text;
using DAL.HR.Entities;
using DALTATO.ExtensionMethods;

namespace DAL.HR.Repositories;

public class HRCommonRepo : IHRCommonRepo
{
    private HRContext _context;
    public HRCommonRepo(HRContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Disposes the context once; the field is then nulled so a second call returns early.
    /// </summary>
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
    /// For a year whose closed periods run up to 5, this returns 6; once period 12 is closed it
    /// wraps to 1, and a year with no closings also gives 1.
    /// </summary>
    public  int GetClosingMonth(int year)
    {   
        if (_context.Closings.AsNoTracking().Any(x => x.Pyear == year))
        {
            byte maxMonth = _context.Closings.AsNoTracking().Where(x => x.Pyear == year).Select(p => p.Period).Max();
            
            return maxMonth == 12 ? 1 : maxMonth + 1;
        }
        else
            return 1;
    }

    /// <summary>
    /// Same result as GetClosingMonth, but the queries run with change tracking on.
    /// </summary>
    public  int GetNextClosingMonth(int year)
    {
        if(_context.Closings.Any(x=>x.Pyear == year))
        {
            byte maxMonth = _context.Closings.Where(x => x.Pyear == year).Select(p => p.Period).Max();
            return (maxMonth == 12 ? 1 : maxMonth + 1);
        }
        else
           return 1;
    }

    /// <summary>
    /// Without a year every closing is considered; the newest year and period win, and null comes
    /// back when nothing matches.
    /// </summary>
    public DateTime? GetLastClosingDate(int? year = null)
    {
        var maxClosedDate = _context.Closings.AsNoTracking()
                  .WhereIf(year.HasValue, p => p.Pyear == year)
                 .OrderByDescending(p => p.Pyear)
                   .ThenByDescending(p => p.Period)
                   .FirstOrDefault()?.CloseDate;
                  
        return maxClosedDate;
    }

    /// <summary>
    /// Returns the highest closed period, so 1 means either that period 1 is closed or that the
    /// year has no closings.
    /// </summary>
    public int GetCurrentClosingMonth(int year)
    {
        if(_context.Closings.AsNoTracking().Any(x => x.Pyear == year)) 
             return _context.Closings.AsNoTracking().Where(x => x.Pyear == year).Select(p => p.Period).Max();
         else
            return 1;
    }

    /// <summary>
    /// Max over an empty Closings table throws InvalidOperationException.
    /// </summary>
    public int GetClosingYear()
    {           
          return _context.Closings.AsNoTracking().Select(p => p.Pyear).Max(); 
    }
   
    /// <summary>
    /// With no closings this falls back to the local clock's year; a year with period 12 closed
    /// moves on to the next year.
    /// </summary>
    public int GetNextClosingYear()
    {
        if (!_context.Closings.Any())
            return DateTime.Now.Year;
        int maxYear = _context.Closings.Select(p => p.Pyear).Max();
        int maxClosingMonth = _context.Closings.Where(x => x.Pyear == maxYear).Select(p => p.Period).Max();
        if (maxClosingMonth == 12)
            return maxYear + 1;
        else
            return maxYear;

    }

    /// <summary>
    /// True when the request's calendar month is already closed for its year.
    /// </summary>
    public bool GetCheckRequestClosing(DateTime dateTimeRequest)
    {
        byte Month = Convert.ToByte(dateTimeRequest.Month);
        return _context.Closings.AsNoTracking().Any(x => x.Pyear == dateTimeRequest.Year && x.Period == Month);
    }

    public bool CheckClosingPeriod(int year, int month)
    {
        var closeing= _context.Closings.AsNoTracking()
            .Any(x => x.Pyear == year && x.Period == month);
        return closeing;
    }

    /// <summary>
    /// Returns true when the user is linked to every listed employee, apart from their own employee
    /// code, that passes the active filter.
    /// </summary>
    public bool CheckEmployeePrivilageRequest(int securityUserCode, List<int> emplpyeeCodeLst, string country, int isActive = 1)
    {
        int? currentEmployeeCode = DapperDataLayer.Query<int?>(ConnectionManager.BranchConnectionString, "SELECT EmployeeCode from SecurityUser where SecurityUserCode=@SecurityUserCode",
            new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).FirstOrDefault();
        // If the user has no employee code, the comparison is against null and nothing is removed.
        emplpyeeCodeLst = emplpyeeCodeLst.Where(x => x != currentEmployeeCode).Distinct().ToList();
        if (emplpyeeCodeLst.Count == 0)
            return true;

        // The codes go to the server as one comma-joined string parameter, which the query splits.
        string emplycodesStr = string.Join(",", emplpyeeCodeLst);
        var parameters = new Dictionary<string, object>
        {
            { "SecurityUserCode", securityUserCode },
            { "EmployeeCodes", emplycodesStr }
        };

        var sqlQuery = new StringBuilder();
        sqlQuery.AppendLine(" SELECT count(distinct(sec.EmployeeCode))  ");
        sqlQuery.AppendLine("  from SecurityUserEmployee as sec  ");
        sqlQuery.AppendLine("  inner join Employees as emp on emp.EmployeeCode=sec.EmployeeCode  ");
        sqlQuery.AppendLine("  where SecurityUserCode=@SecurityUserCode  and  sec.EmployeeCode IN(SELECT val FROM dbo.f_split(@EmployeeCodes, ','))");
        // With isActive other than 1, employees are not filtered on their status.
        if (isActive == 1)
        {
           // For EG an employee counts as active through the Active flag and a missing or future
           // ResignationDate; for other countries, through an HRStatus marked HRActive.
           if (country == "EG")
            {
                sqlQuery.AppendLine(" and Active  = 1");
                sqlQuery.AppendLine("and  (ResignationDate is null or ResignationDate  >= GETDATE()) ");
            }   
           else { 
                var hrCodelst=DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString, $"SELECT HRStatusCode from HRStatus where HRActive=1").ToList();
                var hrStatusStr = string.Join(",", hrCodelst);             
                parameters.Add("HRStatusCodes", hrStatusStr);
                sqlQuery.AppendLine(" and HrstatusCode  IN(SELECT val FROM dbo.f_split(@HRStatusCodes, ',')) ");

            }      
        }
        var countResult = DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString,sqlQuery.ToString(), parameters).FirstOrDefault();
        // The distinct count is compared with the length of the list, whose repeats were dropped above.
        return countResult == emplpyeeCodeLst.Count;

    }

    /// <summary>
    /// Returns every stored token for the user, which may be an empty list.
    /// </summary>
    public List<string> GetUserFcmToken(int userId)
    {
       
        return DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
            "Select Token from MobileToken where SecurityUserCode=@SecurityUserCode",
            new Dictionary<string, object> { { "SecurityUserCode", userId } }
            ).ToList();

    }


    public List<string> GetUserFcmTokenByEmployeeCode(int receiverEmployeeCode)
    {
        // When no user has this employee code, FirstOrDefault gives 0, and tokens are then looked
        // up for user code 0.
        var securityuserCode = DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString,
            "SELECT SecurityUserCode from SecurityUser where EmployeeCode=@EmployeeCode",
            new Dictionary<string, object> { { "EmployeeCode", receiverEmployeeCode } })
            .FirstOrDefault();      
        return DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
             "Select Token from MobileToken where SecurityUserCode=@SecurityUserCode",
             new Dictionary<string, object> { { "SecurityUserCode", securityuserCode } }
             ).ToList();
    }

}
