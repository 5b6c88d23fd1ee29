/*
 * Checks rules inside the app services that the jobs depend on, resolving each service from the
 * running program with log data for a given user. It covers how next serials are computed,
 * including the configuration switch that reads numeric serials from the payroll database. It also
 * covers the not-found refusal several services share, the ordering and per-type sums of leave
 * history, the latest-penalty lookups, and the words written for salary lines on an employee save.
 * The renewal serial test changes a configuration row and a payroll table, and resets both in a
 * finally block.
 */
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Personal;
using BLL.HR.AppServices;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.models;
using Dapper;
using DALTATO.Exceptions;
using HR.Tests.Jobs;
using Microsoft.EntityFrameworkCore;
using Models.HR;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global.Dto;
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
    /// <summary>
    /// Fixed creation times for audit stamps; no assertion depends on their values.
    /// </summary>
    static readonly DateTime T0 = new(2024, 1, 2, 3, 4, 5), T1 = new(2024, 2, 3, 4, 5, 6);

    /// <summary>
    /// Starts the shared program before any service is resolved.
    /// </summary>
    public ServiceRuleTests() => _ = TestApp.Instance;

    [Fact]
    public void SerialsAreTheHighestNumberPlusOneOnTheConfiguredDatabase()
    {
        // Text serials: a serial that is not a whole number does not move the offer.
        var offered = Service<ICurrencyAppService>().GetNextSerial();
        // The serial is Z followed by a fresh number, so it is not a whole number and must not
        // count towards the highest.
        Service<ICurrencyAppService>().Save(new CurrencyDto { Name = "C", Arabic_Name = "C", Serial = "Z" + JobRows.Next(), Audit = Stamp(1) }, null);
        Assert.Equal(offered, Service<ICurrencyAppService>().GetNextSerial());

        // Numeric serials are read from payroll when ReadTimeAttandancePayRoll is true; its renewal
        // table starts empty, so the first serial there is 1.
        var branch = RenewalSerial();
        using var payroll = new SqlConnection(ConnectionManager.PayrollConnectionString);
        try
        {
            // With the switch on, the renewal serial is read from payroll's empty ContractsRenewal
            // table, so the offer is 1.
            ReadSerialsFromPayroll("true");
            Assert.Equal(1, RenewalSerial());
            // Inserting branch + 100 makes payroll's highest differ from the branch's, e.g. branch
            // 8 inserts 108 and the offer becomes 109.
            payroll.Execute("INSERT INTO ContractsRenewal (Serial) VALUES (@Serial)", new { Serial = branch + 100 });
            Assert.Equal(branch + 101, RenewalSerial());
        }
        finally
        {
            // The reset and the emptying run even when an assertion fails, so later tests do not
            // read serials from payroll.
            ReadSerialsFromPayroll("false");
            payroll.Execute("DELETE FROM ContractsRenewal");
        }
        Assert.Equal(branch, RenewalSerial());
    }

    [Fact]
    public void MissingRecordsAreReportedAsNotFound()
    {
        const int missing = int.MaxValue - 7;
        // Every call gets the same missing code and must throw CustomException with the shared
        // not-found text from CommonRes; another message, or no exception, fails the test.
        foreach (var call in new Action[]
        {
            () => Service<IPromotionAppService>().GetPromotionForNew(missing),
            () => Service<IPromotionAppService>().Remove(missing, 1, T1),
            () => Service<IContractsRenewalAppService>().Remove(missing),
            () => Service<ILeaveTransactionAppService>().GetById(missing),
            () => Service<ILeaveTransactionAppService>().Remove(missing),
            () => Service<ILeaveTransactionAppService>().Save(new LeaveTransactionSaveDto(), missing),
            () => Service<IPenaltiesAppService>().GetById(missing),
            () => Service<IPenaltiesAppService>().Remove(missing),
        })
            Assert.Equal(CommonRes.NotExistdata, Assert.Throws<CustomException>(call).Message);
    }

    [Fact]
    public void LeaveTransactionsOfOneYearOrOneVacationTypeAreListedNewestFirstAndSummedPerType()
    {
        // A new user and employee keep these transactions apart from other tests' rows.
        int user = JobRows.User().SecurityUserCode, employee = JobRows.Employee().EmployeeCode;
        // Three transactions: vacation 1 and 2 in one year and vacation 1 again in the next; their
        // serials are kept in save order.
        var serials = new[] { (new DateTime(2030, 2, 1), 1), (new DateTime(2030, 6, 1), 2), (new DateTime(2031, 1, 5), 1) }.Select(p =>
        {
            var model = new LeaveTransactionSaveDto { EmployeeCode = employee, FromDate = p.Item1, ToDate = p.Item1.AddDays(3), VacationCode = (byte)p.Item2, DaysCount = 3, Comment = "L" };
            // Saved as the new user while the reads below use user 1, so the reads are not limited
            // to the saver.
            Service<ILeaveTransactionAppService>(user).Save(model, null);
            return model.Serial;
        }).ToList();

        double[] Previous(int? year, int? vacation) => Service<ILeaveTransactionAppService>().GetPreviousLeaveTransaction(employee, year, vacation).Select(p => p.Serial).ToArray();
        // The first year gives its two transactions, newest first: the second saved, then the
        // first.
        Assert.Equal([serials[1], serials[0]], Previous(2030, null));
        // Vacation 1 across both years gives the third saved, then the first.
        Assert.Equal([serials[2], serials[0]], Previous(null, 1));

        (byte?, double?)[] Balance(int? year, int? vacation) => Service<ILeaveTransactionAppService>().GetPreviousVacationSpecialBalance(employee, year, vacation)
            .Select(p => (p.VacationCode, p.DaysCount)).OrderBy(p => p.VacationCode).ToArray();
        // Per-type sums for the first year: one 3-day transaction each for codes 1 and 2.
        Assert.Equal(new (byte?, double?)[] { (1, 3), (2, 3) }, Balance(2030, null));
        // Vacation 1 across both years sums 3 + 3 = 6 days in a single row.
        Assert.Equal(new (byte?, double?)[] { (1, 6) }, Balance(null, 1));
        // The comprehensive data is the newest transaction, the third.
        Assert.Equal(serials[2], Service<ILeaveTransactionAppService>().GetEmployeeLeaveTransactionComprehensiveData(employee).Serial);
    }

    [Fact]
    public void PenaltiesReportTheLatestOfOneListEntryAndOfAll()
    {
        // The second employee never gets a penalty and serves the null cases below.
        int user = JobRows.User().SecurityUserCode, employee = JobRows.Employee().EmployeeCode, clean = JobRows.Employee().EmployeeCode;
        // Penalty codes 5, 5 and 6, dated in the first, third and second month, saved in that
        // order.
        var serials = new[] { (5, new DateTime(2030, 1, 1)), (5, new DateTime(2030, 3, 1)), (6, new DateTime(2030, 2, 1)) }.Select(p =>
        {
            var model = new PenaltiesSaveDto { EmployeeCode = employee, PenaltyCode = (short)p.Item1, Date = p.Item2, EventDescription = "P" };
            Service<IPenaltiesAppService>(user).Save(model, null);
            return model.Serial;
        }).ToList();

        // By date, newest first: the second saved, then the third, then the first.
        Assert.Equal([serials[1], serials[2], serials[0]], Service<IPenaltiesAppService>().GetPenaltiesByEmployeeCode(employee).Select(p => p.Serial));
        // The latest of one list entry, the latest of all, and none for an employee without penalties.
        Assert.Equal(serials[1], Service<IPenaltiesAppService>().GetEmployeePenaltyLevel(employee, 5).Serial);
        Assert.Null(Service<IPenaltiesAppService>().GetEmployeePenaltyLevel(employee, 7));
        // The latest of all is the code-5 penalty from the third month, which is also the latest
        // of code 5.
        Assert.Equal(serials[1], Service<IPenaltiesAppService>().GetEmployeePenaltyComprehensiveData(employee).Serial);
        Assert.Null(Service<IPenaltiesAppService>().GetEmployeePenaltyComprehensiveData(clean));
    }

    [Fact]
    public void EmployeeSalaryLinesAreWrittenInWordsInTheCountrysCurrency()
    {
        // One place code serves as both section and position.
        var place = JobRows.Place();
        int code = JobRows.Next(), band = JobRows.Band(), other = JobRows.Band();
        var insurance = JobRows.Saved(new InsuranceType { Name = "I", Arabic_Name = "I", Audit = new() }).InsuranceCode;
        var model = new EmployeeSaveDto
        {
            EmployeeCode = code, FileNumber = code, Name = "W", Arabic_Name = "W", SectionCode = place, PositionCode = place, InsuranceCode = insurance, Audit = Stamp(1),
            SalaryDetails = [new() { BandCode = band, Amount = 1000 }, new() { BandCode = other, Amount = 2500.75 }]
        };
        // The country code passed here decides the currency in which each line's amount is written
        // in words.
        Service<IEmployeeAppService>().Save(model, 0, "SA");

        using var db = JobRows.Db();
        // Read without tracking, straight from the database after the save.
        var lines = db.SalaryDetails.AsNoTracking().Where(p => p.EmployeeCode == model.EmployeeCode).OrderBy(p => p.BandCode).ToList();
        // The words are the stand-in's; the project hands it the country of the call and each language.
        Assert.All(lines, p => Assert.Contains("Saudi riyal", p.EnglishAmount));
        Assert.All(lines, p => Assert.Contains("ريال سعودي", p.ArabicAmount));
        // TotalSalary is the sum of the lines: 1000 + 2500.75 = 3500.75.
        Assert.Equal(3500.75, db.Employees.AsNoTracking().Single(p => p.EmployeeCode == model.EmployeeCode).TotalSalary);
    }

    /// <summary>
    /// Audit stamp with the given creator and the fixed time T0.
    /// </summary>
    static CreateModifyDto Stamp(int by) => new() { CreatedBy = by, CreationDate = T0 };

    /// <summary>A service as the program builds it, with the log data its writes hand to the unit of work.</summary>
    static T Service<T>(int user = 1) where T : ILogData
    {
        var service = TestApp.Service<T>();
        // The user defaults to 1 unless a test passes its own.
        service.LogData = LogData.CreateLogData("127.0.0.1", user, 1, "tests", false);
        return service;
    }

    /// <summary>The next renewal serial (the service's own member, not on its interface).</summary>
    static int RenewalSerial() => ((ContractsRenewalAppService)Service<IContractsRenewalAppService>()).GetNextSerial();

    /// <summary>
    /// Sets the configuration row that makes numeric serials come from payroll; the value is the
    /// text true or false.
    /// </summary>
    static void ReadSerialsFromPayroll(string value)
    {
        using var db = JobRows.Db();
        // Single throws if the key's row is missing or duplicated.
        db.Set<ConfigParameter>().Single(p => p.ConfigKey == "ReadTimeAttandancePayRoll").ConfigValue = value;
        db.SaveChanges();
    }
}
