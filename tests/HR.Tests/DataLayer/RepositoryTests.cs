/*
 * Checks the repositories the jobs rely on, each through the program's own unit of work:
 * closing-period lookups, time-sheet saves and the period filter on sheets, employee search, file
 * numbering and removal, and the audit trail written on commit. Most tests make their own section,
 * employees and codes through JobRows, so they can share one database without seeing each other's
 * rows. The closing test instead works inside a transaction that it never commits. Writes go
 * through a unit of work and then Commit. Reads come back through a fresh context with
 * AsNoTracking, or through Dapper on the log database.
 */
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.Model;
using DAL.HR.Model.Attendance.Search;
using DALTATO.Dapper;
using HR.Tests.Jobs;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using SharedKernel.Global.Entities;
using Xunit;

namespace HR.Tests.DataLayer;

/// <summary>
/// The data-layer rules the jobs rest on, through the program's own unit of work.
/// </summary>
public class RepositoryTests
{
    /// <summary>
    /// Two distinct fixed instants, so an assertion can tell which save a creation or modification
    /// stamp came from.
    /// </summary>
    static readonly DateTime T0 = new(2024, 1, 2, 3, 4, 5), T1 = new(2024, 2, 3, 4, 5, 6);

    [Fact]
    public void ClosingPeriodsFollowTheHighestClosedYearAndPeriod()
    {
        using var scope = TestApp.Instance.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<HRContext>();
        var repo = scope.ServiceProvider.GetRequiredService<IUnitOfWork>().HRCommonRepo;
        // Rolled back at the end: a later closed year would move every other test's closing year.
        using var tx = db.Database.BeginTransaction();
        // Year 9990 is above the years the other tests close, so while the transaction is open it
        // becomes the highest closed year.
        const short year = 9990;
        void Close(int from, int to)
        {
            // Adds one Closing row per month from `from` to `to`, each dated the 28th. For
            // example, Close(1, 5) adds periods 1 to 5 of 9990.
            db.Closings.AddRange(Enumerable.Range(from, to - from + 1).Select(m => new Closing { Pyear = year, Period = (byte)m, CloseDate = new DateTime(year, m, 28) }));
            db.SaveChanges();
        }

        Close(1, 5);
        // With periods 1 to 5 closed, the closing year and the next closing year are both 9990,
        // the current month is 5, and the next month and the closing month are both 6.
        Assert.Equal((9990, 9990, 5, 6, 6), (repo.GetClosingYear(), repo.GetNextClosingYear(), repo.GetCurrentClosingMonth(year), repo.GetNextClosingMonth(year), repo.GetClosingMonth(year)));
        Assert.Equal(new DateTime(year, 5, 28), repo.GetLastClosingDate());
        // Nothing is closed in 9989, so it has no last closing date.
        Assert.Null(repo.GetLastClosingDate(year - 1));
        // A date inside closed period 5 counts as closed. June, still open, does not, by either
        // check.
        Assert.True(repo.GetCheckRequestClosing(new DateTime(year, 5, 15)) && repo.CheckClosingPeriod(year, 5));
        Assert.False(repo.GetCheckRequestClosing(new DateTime(year, 6, 1)) || repo.CheckClosingPeriod(year, 6));

        // Once all twelve months are closed, the next closing year moves to 9991, whose next month
        // is 1. The closing month asked for 9990 now reads 1.
        Close(6, 12);
        Assert.Equal((9991, 1, 1), (repo.GetNextClosingYear(), repo.GetClosingMonth(year), repo.GetNextClosingMonth(year + 1)));
    }

    [Fact]
    public void SaveTimeSheetAddsWithNextSerialsAndUpdatesInPlace()
    {
        var place = JobRows.Place();
        int a = JobRows.Employee(place).EmployeeCode, b = JobRows.Employee(place).EmployeeCode;
        // The highest serial stored before this test, or 0 when the table holds none, since Max
        // over a nullable column gives null on no rows.
        int maxSerial;
        using (var db = JobRows.Db())
            maxSerial = db.TimeSheets.Max(p => p.Serial) ?? 0;

        // The first save adds both sheets, with serials taken in order. The second save names
        // employee a and period 3/2030 again, with stamp 2/T1 and day value "A".
        SaveSheets(Sheet(a, "P", Stamp(1, T0)), Sheet(b, "P", Stamp(1, T0)));
        SaveSheets(Sheet(a, "A", Stamp(2, T1)));

        using var check = JobRows.Db();
        // The section comes from the employee; an update keeps the serial and the creation stamp.
        var sheets = check.TimeSheets.AsNoTracking().Where(p => p.SectionCode == place).OrderBy(p => p.Serial).ToList();
        // Employee a keeps serial maxSerial + 1 but now holds "A". Employee b keeps maxSerial + 2
        // and "P".
        Assert.Equal([(a, maxSerial + 1, "A"), (b, maxSerial + 2, "P")], sheets.Select(p => (p.EmployeeCode, p.Serial ?? 0, p.C01)));
        var audit = sheets[0].Audit;
        // The update keeps the first save's creation stamp, 1/T0, and records the second save's
        // incoming stamp, 2/T1, as the modification stamp.
        Assert.Equal((1, T0, (int?)2, (DateTime?)T1), (audit.CreatedBy, audit.CreationDate, audit.ModifiedBy, audit.ModificationDate));
    }

    [Fact]
    public void SheetsLeaveOutTheEmployeesResignedBeforeOrHiredAfterThePeriod()
    {
        var place = JobRows.Place();
        int staying = JobRows.Employee(place).EmployeeCode;
        // This employee resigns in May, after the March 2030 period, so the employee stays on the
        // sheet.
        int leaving = JobRows.Employee(place, p => p.ResignationDate = new DateTime(2030, 5, 1)).EmployeeCode;
        // This employee resigned in February, before the period, so the employee is expected to be
        // left out.
        JobRows.Employee(place, p => p.ResignationDate = new DateTime(2030, 2, 15));
        // This employee was hired in April, after the period, so the employee is expected to be
        // left out.
        JobRows.Employee(place, p => p.HiringDate = new DateTime(2030, 4, 2));
        SaveSheets(Sheet(staying, "P", Stamp(1, T0)));

        // The leaving employee has no saved sheet, so the row comes back with C01 null.
        using var uow = TestApp.NewUnitOfWork();
        // No resignation date or one after the period: listed; resigned before or hired after: not.
        Assert.Equal([(staying, "P"), (leaving, null)], uow.TimeSheetRepo.GetTimeSheets(new SearchTimeSheetModel { Month = 3, Year = 2030, SectionCodes = [place] })
            .Select(p => (p.EmployeeCode, p.C01)));
    }

    [Fact]
    public void EmployeeSearchNextFileNumberAndRemove()
    {
        var place = JobRows.Place();
        var band = JobRows.Band();
        int fileNumber = 0;
        // Above every other file number: the codes JobRows hands out stay under 1 000 000 000.
        var code = JobRows.Employee(place, p =>
        {
            fileNumber = p.FileNumber = 1_000_000_000 + p.EmployeeCode;
            // Related rows in three other tables, which the removal below must take along.
            p.EmployeesExtend = new() { EmployeeExtendCode = p.EmployeeCode };
            p.SocialInsurance = new() { EmployeeCode = p.EmployeeCode };
            p.SalaryDetails = [new() { EmployeeCode = p.EmployeeCode, BandCode = band, Amount = 100 }];
        }).EmployeeCode;

        using (var uow = TestApp.NewUnitOfWork())
        {
            var repo = uow.EmployeeRepo;
            // The next file number is one above the highest, which here is this employee's own.
            Assert.Equal(fileNumber + 1, repo.GetNextFileNumber());
            int[] Found(SearchEmployeeModel search) => repo.GetEmployeeSearch(search).Select(p => p.EmployeeCode).ToArray();
            // Filtering by section finds only this employee. Adding an employee code that doesn't
            // match empties the result.
            Assert.Equal([code], Found(new() { SrchSectionCode = place }));
            Assert.Empty(Found(new() { SrchSectionCode = place, SrchEmployeeCode = code + 1 }));
            // Quick search reaches the section's name, and ignores the other criteria.
            Assert.Equal([code], Found(new() { IsQuickSearch = true, SrchQuickSearch = "Hall " + place, SrchEmployeeCode = code + 1 }));

            // Removal as EmployeeAppService.Remove does it: the stored employee with its related rows.
            repo.Remove(repo.GetById(code));
            // The removal reaches the database only on Commit. The checks that follow read through
            // a new context.
            uow.Commit();
        }
        using var db = JobRows.Db();
        // None of the four tables keeps a row for the removed code.
        Assert.False(db.Employees.Any(p => p.EmployeeCode == code) || db.SocialInsurances.Any(p => p.EmployeeCode == code)
            || db.EmployeesExtends.Any(p => p.EmployeeExtendCode == code) || db.SalaryDetails.Any(p => p.EmployeeCode == code));
    }

    [Fact]
    public void CommitWritesOneAuditRowPerChangeOnlyWhenAuditingIsOn()
    {
        // A fresh number used as the acting user, so the AuditTrail query below picks out only
        // this test's rows.
        int user = JobRows.Next();
        IUnitOfWork Audited(bool on)
        {
            var uow = TestApp.NewUnitOfWork();
            // The IP, user, menu code 5 and "win" given here are the values each AuditTrail row is
            // expected to carry. The last argument switches auditing on or off.
            uow.LogData = LogData.CreateLogData("10.0.0.1", user, 5, "win", on);
            return uow;
        }
        // The incoming entity carries its own stamp, 9/T1. After the edit, only ModifiedBy 9 is
        // expected from it.
        Cities Changed(int code, string name) => new() { CityCode = code, Name = name, Arabic_Name = name, Audit = new() { CreatedBy = 9, CreationDate = T1, ModifiedBy = 9, ModificationDate = T1 } };

        var city = new Cities { Name = "C", Arabic_Name = "C", Audit = Stamp(1, T0) };
        using (var uow = Audited(true)) { uow.CitiesRepository.Add(city); uow.Commit(); }
        using (var uow = Audited(true)) { uow.CitiesRepository.Edit(city.CityCode, Changed(city.CityCode, "D")); uow.Commit(); }
        // This edit runs with auditing off, so it changes the row but writes no trail row. The
        // trail therefore holds three rows, not four.
        using (var uow = Audited(false)) { uow.CitiesRepository.Edit(city.CityCode, Changed(city.CityCode, "E")); uow.Commit(); }
        using (var db = JobRows.Db())
        {
            // An edit keeps the stored creation stamp.
            var audit = db.Set<Cities>().AsNoTracking().Single(p => p.CityCode == city.CityCode).Audit;
            // ModifiedBy 9 comes from the last edit's stamp, while the creation fields keep 1/T0.
            Assert.Equal((1, T0, (int?)9), (audit.CreatedBy, audit.CreationDate, audit.ModifiedBy));
        }
        using (var uow = Audited(true)) { uow.CitiesRepository.Remove(uow.CitiesRepository.GetById(city.CityCode)); uow.Commit(); }

        var rows = DapperDataLayer.Query<string>(ConnectionManager.BranchLogConnectionString,
            "SELECT TableName || '|' || KeyValue || '|' || Action || '|' || IPAddress || '|' || MenuCode || '|' || WinUserName FROM AuditTrail WHERE ActionBy = @ActionBy ORDER BY AuditTrailId",
            new() { ["ActionBy"] = user });
        // Stripping the table name, key and the fixed log fields leaves only the action. That
        // gives one Added, one Modified for the audited edit, and one Deleted.
        Assert.Equal(["Added", "Modified", "Deleted"], rows.Select(p => p.Replace($"Cities|{city.CityCode}|", "").Replace("|10.0.0.1|5|win", "")));
    }

    /// <summary>
    /// A creation-only stamp; its modification fields stay null.
    /// </summary>
    static Audit Stamp(int by, DateTime at) => new() { CreatedBy = by, CreationDate = at };

    /// <summary>
    /// A March 2030 sheet with the given value for day 1.
    /// </summary>
    static TimeSheet Sheet(int employee, string day, Audit audit) => new() { EmployeeCode = employee, Period = 3, PYear = 2030, C01 = day, Audit = audit };

    static void SaveSheets(params TimeSheet[] sheets)
    {
        // Each call is its own unit of work and its own commit.
        using var uow = TestApp.NewUnitOfWork();
        uow.TimeSheetRepo.SaveTimeSheet(sheets.ToList());
        uow.Commit();
    }
}
