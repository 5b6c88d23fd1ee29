using BLL.HR._IAppServices.Attendance;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.Model;
using DAL.HR.Model.Attendance.Search;
using DALTATO.Dapper;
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
    static readonly DateTime T0 = new(2024, 1, 2, 3, 4, 5), T1 = new(2024, 2, 3, 4, 5, 6);
    static int next = 70_000_000 + Random.Shared.Next(10_000) * 100;

    [Fact]
    public void ClosingPeriodsFollowTheHighestClosedYearAndPeriod()
    {
        using var scope = TestApp.Instance.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<HRContext>();
        var repo = scope.ServiceProvider.GetRequiredService<IUnitOfWork>().HRCommonRepo;
        // Rolled back at the end: a later closed year would move every other test's closing year.
        using var tx = db.Database.BeginTransaction();
        const short year = 9990;
        void Close(int from, int to)
        {
            db.Closings.AddRange(Enumerable.Range(from, to - from + 1).Select(m => new Closing { Pyear = year, Period = (byte)m, CloseDate = new DateTime(year, m, 28) }));
            db.SaveChanges();
        }

        Close(1, 5);
        Assert.Equal((9990, 9990, 5, 6, 6), (repo.GetClosingYear(), repo.GetNextClosingYear(), repo.GetCurrentClosingMonth(year), repo.GetNextClosingMonth(year), repo.GetClosingMonth(year)));
        Assert.Equal(new DateTime(year, 5, 28), repo.GetLastClosingDate());
        Assert.Null(repo.GetLastClosingDate(year - 1));
        Assert.True(repo.GetCheckRequestClosing(new DateTime(year, 5, 15)) && repo.CheckClosingPeriod(year, 5));
        Assert.False(repo.GetCheckRequestClosing(new DateTime(year, 6, 1)) || repo.CheckClosingPeriod(year, 6));

        Close(6, 12);
        Assert.Equal((9991, 1, 1), (repo.GetNextClosingYear(), repo.GetClosingMonth(year), repo.GetNextClosingMonth(year + 1)));
    }

    [Fact]
    public void SaveTimeSheetAddsWithNextSerialsAndUpdatesInPlace()
    {
        var place = Place();
        int a = Saved(NewEmployee(place)).EmployeeCode, b = Saved(NewEmployee(place)).EmployeeCode;
        int maxSerial;
        using (var db = Db())
            maxSerial = db.TimeSheets.Max(p => p.Serial) ?? 0;

        SaveSheets(Sheet(a, "P", Stamp(1, T0)), Sheet(b, "P", Stamp(1, T0)));
        SaveSheets(Sheet(a, "A", Stamp(2, T1)));

        using var check = Db();
        // The section comes from the employee; an update keeps the serial and the creation stamp.
        var sheets = check.TimeSheets.AsNoTracking().Where(p => p.SectionCode == place).OrderBy(p => p.Serial).ToList();
        Assert.Equal([(a, maxSerial + 1, "A"), (b, maxSerial + 2, "P")], sheets.Select(p => (p.EmployeeCode, p.Serial ?? 0, p.C01)));
        var audit = sheets[0].Audit;
        Assert.Equal((1, T0, (int?)2, (DateTime?)T1), (audit.CreatedBy, audit.CreationDate, audit.ModifiedBy, audit.ModificationDate));
    }

    [Fact]
    public void ClosedEmployeesLeaveTheSheetsUntilReopened()
    {
        var place = Place();
        int staying = Saved(NewEmployee(place)).EmployeeCode;
        int leaving = Saved(NewEmployee(place, resigned: new DateTime(2030, 5, 1))).EmployeeCode;
        Saved(NewEmployee(place, resigned: new DateTime(2030, 2, 15)));
        Saved(NewEmployee(place, hired: new DateTime(2030, 4, 2)));
        SaveSheets(Sheet(staying, "P", Stamp(1, T0)));
        var search = new SearchTimeSheetModel { Month = 3, Year = 2030, SectionCodes = [place] };
        (int, string)[] Listed()
        {
            using var uow = TestApp.NewUnitOfWork();
            return uow.TimeSheetRepo.GetTimeSheets(search).Select(p => (p.EmployeeCode, p.C01)).ToArray();
        }
        void Close(DateTime at, params int[] codes)
        {
            using var uow = TestApp.NewUnitOfWork();
            uow.TimeSheetRepo.CloseAttendance([new CloseAttendance { SectionCode = place, Period = 3, PYear = 2030, CreatedBy = 7, CreationDate = at,
                CloseAttendanceDetail = codes.Select(c => new CloseAttendanceDetail { EmployeeCode = c, CreationDate = at }).ToList() }]);
            uow.Commit();
        }
        CloseAttendance Header()
        {
            using var db = Db();
            return db.CloseAttendances.AsNoTracking().Include(p => p.CloseAttendanceDetail).Single(p => p.SectionCode == place);
        }

        // No resignation date or one after the period: listed; resigned before or hired after: not.
        Assert.Equal([(staying, "P"), (leaving, null)], Listed());
        Close(T0, staying);
        Assert.Equal([(leaving, null)], Listed());
        // Closing again, as the app service does with the employees still listed, adds them to the
        // same record without repeating the ones closed before, and keeps the first closing's stamp.
        Close(T1, leaving);
        Assert.Empty(Listed());
        var header = Header();
        Assert.Equal([staying, leaving], header.CloseAttendanceDetail.Select(p => p.EmployeeCode).Order());
        Assert.Equal((7, T0, (int?)7, (DateTime?)T1), (header.CreatedBy, header.CreationDate, header.ModifiedBy, header.ModificationDate));

        // Reopening, as the app service builds it from GetClosedAttendance, empties the closed list.
        TestApp.Service<IAttendanceSheetAppService>().ReOpenAttendance(search, 8, T1);
        Assert.Equal([(staying, "P"), (leaving, null)], Listed());
        header = Header();
        Assert.Equal((7, T0, (int?)8), (header.CreatedBy, header.CreationDate, header.ModifiedBy));
    }

    [Fact]
    public void EmployeeSearchSerialChecksAndRemove()
    {
        var place = Place();
        var band = Saved(new Basis { BandCode = Next(), Name = "B", Arabic_Name = "ب", Audit = Stamp(1, T0) }).BandCode;
        var employee = NewEmployee(place);
        int code = employee.EmployeeCode, fileNumber = employee.FileNumber = 2_000_000_000 + code;
        employee.EmployeesExtend = new() { EmployeeExtendCode = code };
        employee.SocialInsurance = new() { EmployeeCode = code };
        employee.SalaryDetails = [new() { EmployeeCode = code, BandCode = band, Amount = 100 }];
        using (var uow = TestApp.NewUnitOfWork())
        {
            uow.EmployeeRepo.Add(employee);
            uow.Commit();
        }

        using (var uow = TestApp.NewUnitOfWork())
        {
            var repo = uow.EmployeeRepo;
            Assert.Equal(fileNumber + 1, repo.GetNextFileNumber());
            // The employee's own file number does not count as taken for it.
            Assert.True(repo.CheckSerialNoExist(fileNumber, null));
            Assert.False(repo.CheckSerialNoExist(fileNumber, code));
            int[] Found(SearchEmployeeModel search) => repo.GetEmployeeSearch(search).Select(p => p.EmployeeCode).ToArray();
            Assert.Equal([code], Found(new() { SrchSectionCode = place }));
            Assert.Empty(Found(new() { SrchSectionCode = place, SrchEmployeeCode = code + 1 }));
            // Quick search reaches the section's name, and ignores the other criteria.
            Assert.Equal([code], Found(new() { IsQuickSearch = true, SrchQuickSearch = "Hall " + place, SrchEmployeeCode = code + 1 }));

            // Removal as EmployeeAppService.Remove does it: the stored employee with its related rows.
            repo.Remove(repo.GetById(code));
            uow.Commit();
        }
        using var db = Db();
        Assert.False(db.Employees.Any(p => p.EmployeeCode == code) || db.SocialInsurances.Any(p => p.EmployeeCode == code)
            || db.EmployeesExtends.Any(p => p.EmployeeExtendCode == code) || db.SalaryDetails.Any(p => p.EmployeeCode == code));
    }

    [Fact]
    public void PromotionMovesTheEmployeeAndRemoveRestoresIt()
    {
        string from = Place(), middle = Place(), to = Place();
        int basic = Saved(new Basis { BandCode = Next(), Name = "B", Arabic_Name = "ب", Audit = Stamp(1, T0) }).BandCode;
        int extra = Saved(new Basis { BandCode = Next(), Name = "X", Arabic_Name = "ك", Audit = Stamp(1, T0) }).BandCode;
        var employee = NewEmployee(from);
        int code = employee.EmployeeCode;
        employee.TotalSalary = 1000;
        employee.SalaryDetails = [new() { EmployeeCode = code, BandCode = basic, Amount = 800, TotalAmount = 800 }, new() { EmployeeCode = code, BandCode = extra, Amount = 200, TotalAmount = 200 }];
        Saved(employee);
        int Promote(string place, double salary)
        {
            using var uow = TestApp.NewUnitOfWork();
            var repo = uow.PromotionRepository;
            var promotion = new Promotion { EmployeeCode = code, SystemType = 1, Serial = repo.GetPromotionSerial(), NewSection = place, NewPosition = place, NewSalary = salary,
                Closed = false, IsEditable = true, Audit = Stamp(1, T0), SalaryDetailOlds = [new() { BandCode = basic, Amount = 800, NewAmount = salary - 200 }] };
            repo.Add(promotion);
            uow.Commit();
            // As PromotionAppService.Save closes the earlier open promotion after adding one.
            repo.ClosePreviousOpen(1, code, promotion.PromotionCode, 1, T1);
            uow.Commit();
            return promotion.PromotionCode;
        }
        (string, double?, bool?, bool?, int) State(int first, int second)
        {
            using var db = Db();
            var e = db.Employees.AsNoTracking().Single(p => p.EmployeeCode == code);
            return (e.SectionCode, e.TotalSalary, db.Promotions.AsNoTracking().Single(p => p.PromotionCode == first).IsEditable, db.Promotions.Any(p => p.PromotionCode == second),
                db.SalaryDetails.Count(p => p.EmployeeCode == code));
        }

        int first = Promote(middle, 1200), second = Promote(to, 1500);
        Assert.Equal((to, 1500, false, true, 2), State(first, second));
        using (var db = Db())
        {
            var promotions = db.Promotions.AsNoTracking().Include(p => p.SalaryDetailOlds).Where(p => p.PromotionCode == first || p.PromotionCode == second).OrderBy(p => p.PromotionCode).ToList();
            Assert.Equal((from, 1000, middle, 1200), (promotions[0].OldSection, promotions[0].OldSalary, promotions[1].OldSection, promotions[1].OldSalary));
            // The snapshot takes every current salary line, with its stored total.
            Assert.Equal([(basic, 800), (extra, 200)], promotions[0].SalaryDetailOlds.OrderBy(p => p.BandCode).Select(p => (p.BandCode ?? 0, p.TotalAmount ?? 0)));
        }

        // Removal as PromotionAppService.Remove does it: the employee goes back, the snapshot goes,
        // the salary lines stay and the earlier promotion becomes editable again.
        using (var uow = TestApp.NewUnitOfWork())
        {
            var promotion = uow.PromotionRepository.GetById(second);
            promotion.Audit.ModifiedBy = 2;
            promotion.Audit.ModificationDate = T1;
            uow.PromotionRepository.Remove(promotion);
            uow.Commit();
        }
        Assert.Equal((middle, 1200, true, false, 2), State(first, second));
        using (var db = Db())
            Assert.False(db.SalaryDetailsOld.Any(p => p.PromotionCode == second));
    }

    [Fact]
    public void CommitWritesOneAuditRowPerChangeOnlyWhenAuditingIsOn()
    {
        int user = Next();
        IUnitOfWork Audited(bool on)
        {
            var uow = TestApp.NewUnitOfWork();
            uow.LogData = LogData.CreateLogData("10.0.0.1", user, 5, "win", on);
            return uow;
        }
        Cities Changed(int code, string name) => new() { CityCode = code, Name = name, Arabic_Name = name, Audit = new() { CreatedBy = 9, CreationDate = T1, ModifiedBy = 9, ModificationDate = T1 } };

        var city = new Cities { Name = "C", Arabic_Name = "C", Audit = Stamp(1, T0) };
        using (var uow = Audited(true)) { uow.CitiesRepository.Add(city); uow.Commit(); }
        using (var uow = Audited(true)) { uow.CitiesRepository.Edit(city.CityCode, Changed(city.CityCode, "D")); uow.Commit(); }
        using (var uow = Audited(false)) { uow.CitiesRepository.Edit(city.CityCode, Changed(city.CityCode, "E")); uow.Commit(); }
        using (var db = Db())
        {
            // An edit keeps the stored creation stamp.
            var audit = db.Set<Cities>().AsNoTracking().Single(p => p.CityCode == city.CityCode).Audit;
            Assert.Equal((1, T0, (int?)9), (audit.CreatedBy, audit.CreationDate, audit.ModifiedBy));
        }
        using (var uow = Audited(true)) { uow.CitiesRepository.Remove(uow.CitiesRepository.GetById(city.CityCode)); uow.Commit(); }

        var rows = DapperDataLayer.Query<string>(ConnectionManager.BranchLogConnectionString,
            "SELECT TableName || '|' || KeyValue || '|' || Action || '|' || IPAddress || '|' || MenuCode || '|' || WinUserName FROM AuditTrail WHERE ActionBy = @ActionBy ORDER BY AuditTrailId",
            new() { ["ActionBy"] = user });
        Assert.Equal(["Added", "Modified", "Deleted"], rows.Select(p => p.Replace($"Cities|{city.CityCode}|", "").Replace("|10.0.0.1|5|win", "")));
    }

    static int Next() => Interlocked.Increment(ref next);

    static Audit Stamp(int by, DateTime at) => new() { CreatedBy = by, CreationDate = at };

    /// <summary>A fresh context from the program's DI, for setting up rows and reading them back.</summary>
    static HRContext Db() => TestApp.Service<HRContext>();

    static T Saved<T>(T entity)
    {
        using var db = Db();
        db.Add(entity);
        db.SaveChanges();
        return entity;
    }

    /// <summary>A new section and position under one code.</summary>
    static string Place()
    {
        var code = "DL" + Next();
        using var db = Db();
        db.AddRange(new Section { SectionCode = code, Name = "Hall " + code, Arabic_Name = code }, new Position { PositionCode = code, Name = code, Arabic_Name = code });
        db.SaveChanges();
        return code;
    }

    static Employee NewEmployee(string place, DateTime? resigned = null, DateTime? hired = null)
    {
        var code = Next();
        return new Employee { EmployeeCode = code, FileNumber = code, Name = "Emp" + code, Arabic_Name = "Emp" + code, SectionCode = place, PositionCode = place,
            HiringDate = hired ?? new DateTime(2020, 1, 1), ResignationDate = resigned, EmployeeType = 0, Audit = Stamp(1, T0) };
    }

    static TimeSheet Sheet(int employee, string day, Audit audit) => new() { EmployeeCode = employee, Period = 3, PYear = 2030, C01 = day, Audit = audit };

    static void SaveSheets(params TimeSheet[] sheets)
    {
        using var uow = TestApp.NewUnitOfWork();
        uow.TimeSheetRepo.SaveTimeSheet(sheets.ToList());
        uow.Commit();
    }
}
