using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Attendance;
using BLL.HR._IAppServices.Personal;
using BLL.HR.AppServices;
using BLL.HR.AppServices.Personal;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Model.Attendance.Search;
using DAL.HR.models;
using Dapper;
using DALTATO.Exceptions;
using Microsoft.EntityFrameworkCore;
using Models.HR;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Helper;
using SharedKernel.Global.Resource;
using System.Data.SqlClient;
using Xunit;

namespace HR.Tests.Services;

/// <summary>
/// The rules in the app services the jobs rest on, through the services the program's DI builds
/// (a real unit of work over the stand-in databases).
/// </summary>
public class ServiceRuleTests
{
    static readonly DateTime T0 = new(2024, 1, 2, 3, 4, 5), T1 = new(2024, 2, 3, 4, 5, 6);
    static int next = 600_000_000 + Random.Shared.Next(100_000) * 1000;

    public ServiceRuleTests() => _ = TestApp.Instance;

    [Fact]
    public void SerialsAreTheHighestNumberPlusOneOnTheConfiguredDatabase()
    {
        // Text serials: a serial that is not a whole number does not move the offer.
        var offered = Service<ICurrencyAppService>().GetNextSerial();
        Service<ICurrencyAppService>().Save(new CurrencyDto { Name = "C", Arabic_Name = "C", Serial = "Z" + Next(), Audit = Stamp(1) }, null);
        Assert.Equal(offered, Service<ICurrencyAppService>().GetNextSerial());

        // Numeric serials are read from payroll when ReadTimeAttandancePayRoll is true; its renewal
        // table starts empty, so the first serial there is 1.
        var branch = RenewalSerial();
        using var payroll = new SqlConnection(ConnectionManager.PayrollConnectionString);
        try
        {
            ReadSerialsFromPayroll("true");
            Assert.Equal(1, RenewalSerial());
            payroll.Execute("INSERT INTO ContractsRenewal (Serial) VALUES (@Serial)", new { Serial = branch + 100 });
            Assert.Equal(branch + 101, RenewalSerial());
        }
        finally
        {
            ReadSerialsFromPayroll("false");
            payroll.Execute("DELETE FROM ContractsRenewal");
        }
        Assert.Equal(branch, RenewalSerial());
    }

    [Fact]
    public void MissingRecordsAreReportedAsNotFound()
    {
        const int missing = int.MaxValue - 7;
        foreach (var call in new Action[]
        {
            () => Service<IPromotionAppService>().GetPromotion(missing),
            () => Service<IPromotionAppService>().GetPromotionForNew(missing),
            () => Service<IPromotionAppService>().Remove(missing, 1, T1),
            () => Service<IContractsRenewalAppService>().GetById(missing),
            () => Service<IContractsRenewalAppService>().Remove(missing),
            () => Service<ILeaveTransactionAppService>().GetById(missing),
            () => Service<ILeaveTransactionAppService>().Remove(missing),
            () => Service<ILeaveTransactionAppService>().Save(new LeaveTransactionSaveDto(), missing),
            () => Service<ILeaveTransactionAppService>().GetEmployeeLeaveTransactionComprehensiveData(missing),
            () => Service<IPenaltiesAppService>().GetById(missing),
            () => Service<IPenaltiesAppService>().Remove(missing),
            () => Service<IPenaltiesAppService>().Save(new PenaltiesSaveDto(), missing),
        })
            Assert.Equal(CommonRes.NotExistdata, Assert.Throws<CustomException>(call).Message);
    }

    [Fact]
    public void PromotionAppliesTheNewValuesSnapshotsTheSalaryAndClosesTheEarlierOne()
    {
        string from = Place(), to = Place();
        int basic = Band(false), outside = Band(true);
        var employee = NewEmployee(from, p =>
        {
            p.TotalSalary = 1000;
            p.SalaryDetails = [new() { BandCode = basic, Amount = 800, TotalAmount = 800 }, new() { BandCode = outside, Amount = 200, TotalAmount = 200 }];
        });
        DateTime lastClosing;
        using (var uow = TestApp.NewUnitOfWork())
            lastClosing = uow.HRCommonRepo.GetLastClosingDate().Value;
        PromotionSelectDto Form(string place, DateTime? date, double raise)
        {
            var form = Service<IPromotionAppService>().GetPromotionForNew(employee);
            form.SystemType = 1;
            form.PromotionReasonCode = 1;
            form.PromotionDate = date;
            form.NewSection = form.NewPosition = place;
            form.SalaryDetailOlds.ForEach(p => p.NewAmount += raise);
            form.Audit = Stamp(1);
            return form;
        }
        int Save(PromotionSelectDto form)
        {
            Service<IPromotionAppService>().Save(form);
            return form.PromotionCode.Value;
        }
        void Refused(string message, PromotionSelectDto form) => Assert.Equal(message, Assert.Throws<CustomException>(() => Service<IPromotionAppService>().Save(form)).Message);

        // A new form starts from the employee as it stands: old and new alike, lines unraised.
        var fresh = Service<IPromotionAppService>().GetPromotionForNew(employee);
        Assert.Equal((from, from, 1000.0, 1000.0), (fresh.OldSection, fresh.NewSection, fresh.OldSalary.Value, fresh.SalaryDetailOlds.Sum(p => p.NewAmount.Value)));
        var first = Form(to, lastClosing, 300);
        Refused(string.Format(ValidatorRes.PromotionDateMustBeAfterLastClosingDate, lastClosing.ToString("dd/MM/yyyy")), first);
        first.PromotionDate = lastClosing.AddDays(1);
        first.PromotionReasonCode = null;
        Refused(ValidatorRes.PromotionReasonCodeRequired, first);
        first.PromotionReasonCode = 1;

        var serial = ((PromotionAppService)Service<IPromotionAppService>()).GetNextSerial();
        int a = Save(first);
        using (var db = Db())
        {
            var promotion = db.Promotions.AsNoTracking().Include(p => p.SalaryDetailOlds).Single(p => p.PromotionCode == a);
            // The band kept out of the total counts neither in the new salary nor in the raise, and
            // gets no amount in words; the old side is the employee's stored placement and total.
            Assert.Equal((serial, false, true, from, to, 1000.0, 1100.0, 300.0), (promotion.Serial, promotion.Closed, promotion.IsEditable, promotion.OldSection,
                promotion.NewSection, promotion.OldSalary.Value, promotion.NewSalary.Value, promotion.IncreasesAmount.Value));
            Assert.Equal([(basic, "one thousand one hundred Egyptian pound"), (outside, null)],
                promotion.SalaryDetailOlds.OrderBy(p => p.BandCode != basic).Select(p => (p.BandCode.Value, p.EnglishNewAmount)));
            var moved = db.Employees.AsNoTracking().Single(p => p.EmployeeCode == employee);
            Assert.Equal((to, to, 1100.0), (moved.SectionCode, moved.PositionCode, moved.TotalSalary.Value));
        }
        Assert.True(Service<IPromotionAppService>().CheckExistingOpenItem(employee, 1));

        // A later promotion of the same system type makes the earlier one read-only.
        int b = Save(Form(from, lastClosing.AddDays(2), 0));
        using (var db = Db())
            Assert.Equal([false, true], db.Promotions.Where(p => p.EmployeeCode == employee).OrderBy(p => p.PromotionCode).Select(p => p.IsEditable).ToList());
        var earlier = Service<IPromotionAppService>().GetPromotion(a);
        Assert.Equal(CommonRes.DataNotEditable, Assert.Throws<CustomException>(() => Service<IPromotionAppService>().Save(earlier, a)).Message);
    }

    [Fact]
    public void ContractRenewalTakesTheOldContractFromTheEmployeeAndGivesItTheNewOne()
    {
        byte oldContract = Contract(), newContract = Contract();
        var employee = NewEmployee(Place(), p => (p.ContractCode, p.ContractDate, p.ContractExpireDate) = (oldContract, new DateTime(2030, 1, 1), new DateTime(2030, 12, 31)));
        ContractsRenewalSaveDto Renewal(DateTime start, DateTime expiry, int who = 0) => new()
        {
            EmployeeCode = who == 0 ? employee : who, ContractCodeNew = newContract, ContractDateNew = start, ContractExpireDateNew = expiry,
            ContractDateNewHijri = "1452/08/01", Audit = Stamp(3)
        };
        void Refused(string message, ContractsRenewalSaveDto model) => Assert.Equal(message, Assert.Throws<CustomException>(() => Service<IContractsRenewalAppService>().Save(model)).Message);

        Refused(ValidatorRes.NewContractExpiryAfterStartMsg, Renewal(new DateTime(2031, 1, 1), new DateTime(2031, 1, 1)));
        Refused(ValidatorRes.EmployeeNotFoundMsg, Renewal(new DateTime(2031, 1, 1), new DateTime(2031, 12, 31), int.MaxValue - 7));
        Refused(ValidatorRes.NewContractStartAfterOldExpiryMsg, Renewal(new DateTime(2030, 12, 31), new DateTime(2031, 12, 31)));

        var serial = RenewalSerial();
        var model = Renewal(new DateTime(2031, 1, 1), new DateTime(2031, 12, 31));
        Service<IContractsRenewalAppService>().Save(model);
        Assert.Equal(serial + 1, RenewalSerial());
        // Documenting stamps the renewal date and the modifier.
        Service<IContractsRenewalAppService>().SaveDocumentationDone([model.ContractsRenewalCode], 5, T1);

        using var db = Db();
        var renewal = db.Set<ContractsRenewal>().AsNoTracking().Single(p => p.ContractsRenewalCode == model.ContractsRenewalCode);
        Assert.Equal((serial, oldContract, new DateTime(2030, 1, 1), DateUtilities.ConvertDateToHijri(new DateTime(2030, 12, 31), 0), true, T1, 5),
            (renewal.Serial, renewal.ContractCodeOld, renewal.ContractDateOld, renewal.ContractExpireDateOldHijri, renewal.DocumentationDone, renewal.RenewalDate.Value, renewal.Audit.ModifiedBy.Value));
        // The employee takes the new contract, the given Hijri string or one worked out from the date,
        // and the renewal's creation stamp as its modification stamp.
        var renewed = db.Employees.AsNoTracking().Single(p => p.EmployeeCode == employee);
        Assert.Equal(((byte?)newContract, (DateTime?)new DateTime(2031, 12, 31), "1452/08/01", DateUtilities.ConvertDateToHijri(new DateTime(2031, 12, 31), 0), (int?)3, (DateTime?)T0),
            (renewed.ContractCode, renewed.ContractExpireDate, renewed.ContractDateHijri, renewed.ContractExpireDateHijri, renewed.Audit.ModifiedBy, renewed.Audit.ModificationDate));
    }

    [Fact]
    public void ClosingMakesOneRecordPerSectionAndReopeningBringsTheEmployeesBack()
    {
        string a = Place(), b = Place();
        int[] staff = [NewEmployee(a), NewEmployee(b), NewEmployee(b)];
        var search = new SearchTimeSheetModel { Month = 3, Year = 2032, SectionCodes = [a, b] };
        int[] Listed() => Service<IAttendanceSheetAppService>().GetTimeSheet(search).Select(p => p.EmployeeCode).ToArray();

        Assert.Equal(staff, Listed());
        var closed = Service<IAttendanceSheetAppService>().CloseAttendances(search, 7, T0);
        Assert.Equal([(a, 3, 2032, new[] { staff[0] }), (b, 3, 2032, new[] { staff[1], staff[2] })],
            closed.Select(p => (p.SectionCode, (int)p.Period, (int)p.PYear, p.CloseAttendanceDetail.Select(d => d.EmployeeCode).ToArray())));
        Assert.Empty(Listed());
        Assert.Equal(staff, Service<IAttendanceSheetAppService>().GetEmployeeClosedAttandance(search).Select(p => p.EmployeeCode).Order());

        Service<IAttendanceSheetAppService>().ReOpenAttendance(search, 8, T1);
        Assert.Equal(staff, Listed());
        Assert.Empty(Service<IAttendanceSheetAppService>().GetEmployeeClosedAttandance(search));
        Assert.Equal([(a, 7, 8), (b, 7, 8)], Service<IAttendanceSheetAppService>().GetClosedAttendance(search).OrderBy(p => p.SectionCode != a)
            .Select(p => (p.SectionCode, p.CreatedBy, p.ModifiedBy.Value)));
    }

    [Fact]
    public void LeaveTransactionsTakeSerialsAndKeepTheirCreator()
    {
        int creator = User(), editor = User(), employee = NewEmployee(Place());
        var first = Service<ILeaveTransactionAppService>().GetNextSerial();
        var leaves = new[] { (new DateTime(2030, 2, 1), 1), (new DateTime(2030, 6, 1), 2), (new DateTime(2031, 1, 5), 1) }.Select(p =>
        {
            var model = new LeaveTransactionSaveDto { EmployeeCode = employee, FromDate = p.Item1, ToDate = p.Item1.AddDays(3), VacationCode = (byte)p.Item2, Comment = "L" };
            Service<ILeaveTransactionAppService>(creator).Save(model, null);
            return model;
        }).ToList();
        Assert.Equal([first, first + 1, first + 2], leaves.Select(p => p.Serial));

        // The employee's earlier leaves, newest first, of one year or of one vacation type.
        double[] Previous(int? year, int? vacation) => Service<ILeaveTransactionAppService>().GetPreviousLeaveTransaction(employee, year, vacation).Select(p => p.Serial).ToArray();
        Assert.Equal([first + 1, first], Previous(2030, null));
        Assert.Equal([first + 2, first], Previous(null, 1));

        leaves[0].Comment = "E";
        Service<ILeaveTransactionAppService>(editor).Save(leaves[0], leaves[0].LeaveTransactionCode);
        using (var db = Db())
        {
            var stored = db.Set<LeaveTransaction>().AsNoTracking().Single(p => p.LeaveTransactionCode == leaves[0].LeaveTransactionCode);
            Assert.Equal(("E", first, creator, (int?)editor), (stored.Comment, stored.Serial, stored.AuditNavigation.CreatedBy, stored.AuditNavigation.ModifiedBy));
        }
        Assert.NotNull(Service<ILeaveTransactionAppService>().GetEmployeeLeaveTransactionComprehensiveData(employee));
    }

    [Fact]
    public void PenaltiesTakeSerialsKeepTheirCreatorAndReportTheLatest()
    {
        int creator = User(), editor = User(), employee = NewEmployee(Place()), clean = NewEmployee(Place());
        var first = Service<IPenaltiesAppService>().GetNextSerial();
        var penalties = new[] { (5, new DateTime(2030, 1, 1)), (5, new DateTime(2030, 3, 1)), (6, new DateTime(2030, 2, 1)) }.Select(p =>
        {
            var model = new PenaltiesSaveDto { EmployeeCode = employee, PenaltyCode = (short)p.Item1, Date = p.Item2, EventDescription = "P" };
            Service<IPenaltiesAppService>(creator).Save(model, null);
            return model;
        }).ToList();
        Assert.Equal([first, first + 1, first + 2], penalties.Select(p => p.Serial));

        Assert.Equal([first + 1, first + 2, first], Service<IPenaltiesAppService>().GetPenaltiesByEmployeeCode(employee).Select(p => p.Serial));
        // The latest of one list entry, the latest of all, and none for an employee without penalties.
        Assert.Equal(first + 1, Service<IPenaltiesAppService>().GetEmployeePenaltyLevel(employee, 5).Serial);
        Assert.Null(Service<IPenaltiesAppService>().GetEmployeePenaltyLevel(employee, 7));
        Assert.Equal(first + 1, Service<IPenaltiesAppService>().GetEmployeePenaltyComprehensiveData(employee).Serial);
        Assert.Null(Service<IPenaltiesAppService>().GetEmployeePenaltyComprehensiveData(clean));

        penalties[0].EventDescription = "E";
        Service<IPenaltiesAppService>(editor).Save(penalties[0], penalties[0].EmployeePenaltyCode);
        using var db = Db();
        var stored = db.Penalties.AsNoTracking().Single(p => p.EmployeePenaltyCode == penalties[0].EmployeePenaltyCode);
        Assert.Equal(("E", first, creator, (int?)editor), (stored.EventDescription, stored.Serial, stored.AuditNavigation.CreatedBy, stored.AuditNavigation.ModifiedBy));
    }

    [Fact]
    public void EmployeeSalaryLinesAreWrittenInWordsInTheCountrysCurrency()
    {
        var place = Place();
        int code = Next(), band = Band(false), other = Band(false);
        var insurance = Saved(new InsuranceType { Name = "I", Arabic_Name = "I", Audit = new() }).InsuranceCode;
        var model = new EmployeeSaveDto
        {
            EmployeeCode = code, FileNumber = code, Name = "W", Arabic_Name = "W", SectionCode = place, PositionCode = place, InsuranceCode = insurance, Audit = Stamp(1),
            SalaryDetails = [new() { BandCode = band, Amount = 1000 }, new() { BandCode = other, Amount = 2500.75 }]
        };
        Service<IEmployeeAppService>().Save(model, 0, "SA");

        using var db = Db();
        var lines = db.SalaryDetails.AsNoTracking().Where(p => p.EmployeeCode == model.EmployeeCode).OrderBy(p => p.BandCode).ToList();
        Assert.Equal(["one thousand Saudi riyal", "two thousand five hundred Saudi riyal and seventy-five halalas"], lines.Select(p => p.EnglishAmount));
        Assert.All(lines, p => Assert.Contains("ريال سعودي", p.ArabicAmount));
        Assert.Equal(3500.75, db.Employees.AsNoTracking().Single(p => p.EmployeeCode == model.EmployeeCode).TotalSalary);
    }

    static int Next() => Interlocked.Add(ref next, 10);

    static CreateModifyDto Stamp(int by) => new() { CreatedBy = by, CreationDate = T0 };

    /// <summary>A service as the program builds it, with the log data its writes hand to the unit of work.</summary>
    static T Service<T>(int user = 1) where T : ILogData
    {
        var service = TestApp.Service<T>();
        service.LogData = LogData.CreateLogData("127.0.0.1", user, 1, "tests", false);
        return service;
    }

    /// <summary>The next renewal serial (the service's own member, not on its interface).</summary>
    static int RenewalSerial() => ((ContractsRenewalAppService)Service<IContractsRenewalAppService>()).GetNextSerial();

    static HRContext Db() => TestApp.Service<HRContext>();

    static T Saved<T>(T entity)
    {
        using var db = Db();
        db.Add(entity);
        db.SaveChanges();
        return entity;
    }

    static void ReadSerialsFromPayroll(string value)
    {
        using var db = Db();
        db.Set<ConfigParameter>().Single(p => p.ConfigKey == "ReadTimeAttandancePayRoll").ConfigValue = value;
        db.SaveChanges();
    }

    /// <summary>A new section and position under one code.</summary>
    static string Place()
    {
        var code = "SV" + Next();
        Saved(new Section { SectionCode = code, Name = code, Arabic_Name = code });
        Saved(new Position { PositionCode = code, Name = code, Arabic_Name = code });
        return code;
    }

    static int NewEmployee(string place, Action<Employee> set = null)
    {
        var code = Next();
        var employee = new Employee { EmployeeCode = code, FileNumber = code, Name = "E" + code, Arabic_Name = "E" + code, SectionCode = place, PositionCode = place,
            HiringDate = new DateTime(2020, 1, 1), EmployeeType = 0, Audit = new() { CreatedBy = 1, CreationDate = T0 } };
        set?.Invoke(employee);
        return Saved(employee).EmployeeCode;
    }

    static int Band(bool outOfTotal) => Saved(new Basis { BandCode = Next(), Name = "B", Arabic_Name = "B", OutofTotal = outOfTotal, Audit = new() }).BandCode;

    static byte Contract() => Saved(new Contract { Name = "K", Arabic_Name = "K", Audit = new() }).ContractCode;

    static int User()
    {
        var code = Next();
        return Saved(new SecurityUser { SecurityUserCode = code, UserName = "u" + code }).SecurityUserCode;
    }
}
