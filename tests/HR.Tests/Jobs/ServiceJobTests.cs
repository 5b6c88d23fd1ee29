/*
 * Exercises HR app services resolved from the running program, with each test acting as one
 * freshly created user whose log data is stamped on every service instance. A test builds its rows
 * through JobRows and saves through a service. It reads the record back through the same service
 * and checks the payroll row the save's sync wrote. Then it removes the record and checks that the
 * removed record is refused with the not-found message. Nearly every call takes a new service
 * instance, so nothing carries between calls except what the databases hold.
 */
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Personal;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Model;
using DAL.HR.models;
using DALTATO.Exceptions;
using Models.HR;
using Models.HR.Personal;
using Models.HR.Resource;
using SyncWithPayRoll.HR;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// The app services no controller calls, through the instances the program's DI builds: save,
/// read back, the payroll rows their syncs write, remove, and one refusal each.
/// </summary>
public class ServiceJobTests
{
    /// <summary>
    /// The user created for this test instance; its code goes into every service's log data, and
    /// its user name is what the payroll rows below expect as adder and last changer.
    /// </summary>
    readonly SecurityUser user;

    public ServiceJobTests()
    {
        // Forces the shared program to start before the user row is made below.
        _ = TestApp.Instance;
        user = JobRows.User();
    }

    /// <summary>A new service instance acting as the test's user.</summary>
    T Service<T>() where T : ILogData
    {
        // Each call resolves from a fresh scope, so no instance is shared between calls.
        var service = TestApp.Service<T>();
        // Set on every instance because the payroll rows read back later must carry this user's
        // name.
        service.LogData = LogData.CreateLogData("127.0.0.1", user.SecurityUserCode, 0, "win", false);
        return service;
    }

    /// <summary>
    /// Runs the call and requires a CustomException whose message is the HR not-found text; any
    /// other exception type, or none, fails the test.
    /// </summary>
    static void NotFound(Action call) => Assert.Equal(HRCommonRes.NotExistdata, Assert.Throws<CustomException>(call).Message);

    [Fact]
    public void ChangeMaritalStatus()
    {
        // Each call saves a new marital status row and returns its generated code, so the two
        // codes below differ.
        byte Marital() => JobRows.Saved(new MaritalStatus { Name = "M", Arabic_Name = "M", Audit = new() }).MaritalCode;
        byte single = Marital(), married = Marital();
        // The employee starts with the first status, which the service must report before any
        // change is saved.
        var code = JobRows.Employee(p => p.MaritalCode = single).EmployeeCode;
        Assert.Equal(single, Service<IChangeMaritalStatusAppService>().GetEmployeeMaritalStatus(code));

        // A change records the employee and the new status, which becomes the employee's, on add and on edit.
        var dto = new ChangeMaritalStatusSaveDto { EmployeeCode = code, MaritalCode = married };
        // Saving fills ChangeMaritalStatusCode on the dto, which the following lines use as the
        // record key.
        Service<IChangeMaritalStatusAppService>().Save(dto);
        var got = Service<IChangeMaritalStatusAppService>().GetById(dto.ChangeMaritalStatusCode);
        Assert.Equal((code, married, married), (got.EmployeeCode, got.MaritalCode, Service<IChangeMaritalStatusAppService>().GetEmployeeMaritalStatus(code)));
        // The same dto, now carrying its code, is saved again below, which edits that change
        // instead of adding another.
        dto.MaritalCode = single;
        Service<IChangeMaritalStatusAppService>().Save(dto);
        var service = Service<IChangeMaritalStatusAppService>();
        Assert.Equal(single, service.GetEmployeeMaritalStatus(code));
        // Searching by employee returns exactly one change holding the edited status, so the
        // second save did not add a row.
        Assert.Equal([(dto.ChangeMaritalStatusCode, single)], service.GetAll(new() { SrchEmployeeCode = code }).Items.Select(p => (p.ChangeMaritalStatusCode, p.MaritalCode)));
        // The next serial is the saved code plus one, e.g. code 41 gives 42, so the code after it
        // has no row and GetById must refuse it.
        Assert.Equal(dto.ChangeMaritalStatusCode + 1, service.GetNextSerial());
        NotFound(() => service.GetById(dto.ChangeMaritalStatusCode + 1));
        // An employee code that has no employee row is refused with the employee-not-found
        // message, not the general not-found one.
        Assert.Equal(ValidatorRes.EmployeeNotFoundMsg, Assert.Throws<CustomException>(() => service.Save(new ChangeMaritalStatusSaveDto { EmployeeCode = JobRows.Next() })).Message);
    }

    [Fact]
    public void EmployeeResignation()
    {
        // The HR employee row already carries the resigned state payroll should end up with:
        // inactive, a resignation date and quit type 2.
        var employee = JobRows.Employee(p => { p.Active = 0; p.ResignationDate = new DateTime(2025, 3, 1); p.WorkQuitTypeCode = 2; });
        int code = employee.EmployeeCode;
        // The employee goes into payroll as active first, so the Employees check below shows the
        // resignation save copied the inactive state, date and quit type.
        SyncEmployeeWithPayRoll.AddEmployee(new Employee { EmployeeCode = code, Name = employee.Name, Active = 1 }, ConnectionManager.PayrollConnectionString);
        var first = new EmployeeResignationSaveDto { EmployeeCode = code, ResignationCode = 3 };
        var day = new DateTime(2025, 3, 1);
        // Payroll takes the employee's resignation and the whole list of reasons, by the creator's name on the day.
        const string reasons = "SELECT ResignationCode, RecordAddBy, RecordAddDate FROM EmployeeResignationReasons WHERE EmployeeCode = @Key ORDER BY ResignationCode";
        // The save time carries a time of day, yet payroll records only the day, as the expected
        // row shows.
        Service<IEmployeeResignationAppService>().Save(first, day.AddHours(14.5));
        JobRows.Payroll(reasons, code, ((byte)3, user.UserName, day));
        // A second reason for the same employee adds a row; payroll then holds both, ordered by
        // reason code.
        Service<IEmployeeResignationAppService>().Save(new EmployeeResignationSaveDto { EmployeeCode = code, ResignationCode = 4 }, day);
        JobRows.Payroll(reasons, code, ((byte)3, user.UserName, day), ((byte)4, user.UserName, day));
        JobRows.Payroll<(DateTime, byte, int)>("SELECT ResignationDate, Active, WorkQuitTypeCode FROM Employees WHERE EmployeeCode = @Key", code, (day, 0, 2));
        var service = Service<IEmployeeResignationAppService>();
        // GetById is keyed by employee and returns the reason saved last, 4, while the search by
        // employee lists both reasons.
        Assert.Equal(4, service.GetById(code).ResignationCode);
        Assert.Equal(2, service.GetAllSearch(new() { SrchEmployeeCode = code }).Items.Count);

        // Removing by the first reason's record code drops only that reason from payroll, leaving
        // reason 4.
        Service<IEmployeeResignationAppService>().Remove(first.EmployeeResignationReasonCode);
        JobRows.Payroll(reasons, code, ((byte)4, user.UserName, day));
        // A second remove of the same record finds nothing and throws the not-found message.
        NotFound(() => Service<IEmployeeResignationAppService>().Remove(first.EmployeeResignationReasonCode));
    }

    [Fact]
    public void HealthCard()
    {
        // A fresh number serves as the employee code with no employee row made for it; the health
        // card save still succeeds.
        var code = JobRows.Next();
        const string payroll = "SELECT CardNumber FROM HealthCard WHERE EmployeeCode = @Key";
        // Null as the second argument means add; the card is then keyed by the employee code in
        // the dto.
        Service<IHealthCardAppService>().Save(new HealthCardSaveDto { EmployeeCode = code, CardNumber = "A" + code, IssuePlace = "Giza" }, null);
        Assert.Equal("A" + code, Service<IHealthCardAppService>().GetById(code).CardNumber);
        JobRows.Payroll(payroll, code, "A" + code);
        // Here the dto carries no employee code, so the key comes only from the second argument,
        // which makes this an edit of the same card.
        Service<IHealthCardAppService>().Save(new HealthCardSaveDto { CardNumber = "B" + code }, code);
        JobRows.Payroll(payroll, code, "B" + code);
        // Quick search on the new card number finds only this employee.
        Assert.Equal([code], Service<IHealthCardAppService>().GetAllSearch(new() { IsQuickSearch = true, SrchQuickSearch = "B" + code }).Items.Select(p => p.EmployeeCode));

        Service<IHealthCardAppService>().Remove(code);
        // No expected rows are given, so the payroll card must be gone after the remove.
        JobRows.Payroll<string>(payroll, code);
        NotFound(() => Service<IHealthCardAppService>().GetById(code));
    }

    [Fact]
    public void Keeping()
    {
        var code = JobRows.Next();
        // Type 7 and value 100 are what the payroll row must carry, under its KeepingCode and
        // KeepingValue columns.
        var model = new KeepingSaveDto { EmployeeCode = code, KeepingValue = 100, KeepingTypeCode = 7, KeepingDeception = "tools" };
        Service<IKeepingAppService>().Save(model);
        // A new record takes the next serial, the key of its payroll row.
        Assert.Equal(model.Serial + 1, Service<IKeepingAppService>().GetNextSerial());
        const string payroll = "SELECT EmployeeCode, KeepingValue, KeepingCode FROM Keeping WHERE Serial = @Key";
        // The payroll row is found by serial, and its KeepingCode column holds the HR type code 7,
        // not the HR record key.
        JobRows.Payroll(payroll, model.Serial, (code, 100.0, 7));
        model.KeepingValue = 150;
        // The second argument is the record key that the first Save filled on the model; passing
        // it edits that record and keeps its serial.
        Service<IKeepingAppService>().Save(model, model.KeepingCode);
        JobRows.Payroll(payroll, model.Serial, (code, 150.0, 7));
        Assert.Equal(150, Service<IKeepingAppService>().GetById(model.KeepingCode).KeepingValue);
        // Lookup by employee returns only this one record.
        Assert.Equal([model.KeepingCode], Service<IKeepingAppService>().GetKeepingByEmployeeCode(code).Select(p => p.KeepingCode));

        Service<IKeepingAppService>().Remove(model.KeepingCode);
        // No expected rows, so the remove must also delete the payroll row found by serial.
        JobRows.Payroll<(int, double, int)>(payroll, model.Serial);
        NotFound(() => Service<IKeepingAppService>().Remove(model.KeepingCode));
    }

    [Fact]
    public void LaporOfficeReceipt()
    {
        var code = JobRows.Next();
        const string payroll = "SELECT CubeIssueNumber, CubeIssuePlace FROM WorkCube WHERE EmployeeCode = @Key";
        // The first save adds the employee's permit, the next one edits it.
        Service<ILaporOfficeReceiptAppService>().Save(new WorkCubeSaveDto { EmployeeCode = code, CubeIssueNumber = "W" + code, CubeIssuePlace = "Cairo" });
        JobRows.Payroll(payroll, code, ("W" + code, "Cairo"));
        // Same employee with a new place: payroll must still return a single row, now holding the
        // new place.
        Service<ILaporOfficeReceiptAppService>().Save(new WorkCubeSaveDto { EmployeeCode = code, CubeIssueNumber = "W" + code, CubeIssuePlace = "Alex" });
        JobRows.Payroll(payroll, code, ("W" + code, "Alex"));
        Assert.Equal("Alex", Service<ILaporOfficeReceiptAppService>().GetById(code).CubeIssuePlace);
        Assert.Equal([code], Service<ILaporOfficeReceiptAppService>().GetAll(new() { SrchEmployeeCode = code }).Items.Select(p => p.EmployeeCode));

        // The permit is deleted by employee code, taking the payroll row with it; a second delete
        // is then refused.
        Service<ILaporOfficeReceiptAppService>().Delete(code);
        JobRows.Payroll<(string, string)>(payroll, code);
        NotFound(() => Service<ILaporOfficeReceiptAppService>().Delete(code));
    }

    [Fact]
    public void LeaveTransaction()
    {
        var code = JobRows.Next();
        // The range spans three days and DaysCount is passed as 3; the edit below changes only the
        // count.
        var model = new LeaveTransactionSaveDto { EmployeeCode = code, VacationCode = 2, FromDate = new DateTime(2025, 4, 6), ToDate = new DateTime(2025, 4, 8), DaysCount = 3, Comment = "trip" };
        // Null as key means add; Save fills Serial and LeaveTransactionCode on the model.
        Service<ILeaveTransactionAppService>().Save(model, null);
        Assert.Equal(model.Serial + 1, Service<ILeaveTransactionAppService>().GetNextSerial());
        // Payroll names who added and who last changed the transaction.
        const string payroll = "SELECT EmployeeCode, DaysCount, AddBy, LastChangeBy FROM LeaveTransaction WHERE Serial = @Key";
        // On add, payroll names this user as adder and leaves the last changer null.
        JobRows.Payroll(payroll, model.Serial, (code, 3.0, user.UserName, (string)null));
        model.DaysCount = 2;
        Service<ILeaveTransactionAppService>().Save(model, model.LeaveTransactionCode);
        // After the edit both adder and last changer are this user, and the day count is 2.
        JobRows.Payroll(payroll, model.Serial, (code, 2.0, user.UserName, user.UserName));
        Assert.Equal("trip", Service<ILeaveTransactionAppService>().GetById(model.LeaveTransactionCode).Comment);
        // Filtered by year and vacation code 2, the one transaction is found, and its balance for
        // code 2 now sums to the edited 2 days.
        Assert.Equal([model.LeaveTransactionCode], Service<ILeaveTransactionAppService>().GetPreviousLeaveTransaction(code, 2025, 2).Select(p => p.LeaveTransactionCode));
        Assert.Equal([(2, 2)], Service<ILeaveTransactionAppService>().GetPreviousVacationSpecialBalance(code, 2025, 2).Select(p => ((int)p.VacationCode, (int)p.DaysCount)));
        Assert.Equal("trip", Service<ILeaveTransactionAppService>().GetEmployeeLeaveTransactionComprehensiveData(code).Comment);

        Service<ILeaveTransactionAppService>().Remove(model.LeaveTransactionCode);
        JobRows.Payroll<(int, double, string, string)>(payroll, model.Serial);
        // With the transaction removed, the comprehensive data is null rather than an exception.
        Assert.Null(Service<ILeaveTransactionAppService>().GetEmployeeLeaveTransactionComprehensiveData(code));
    }

    [Fact]
    public void MilitaryData()
    {
        var code = JobRows.Next();
        const string payroll = "SELECT CertificationNumber, District FROM MilitaryData WHERE EmployeeCode = @Key";
        Service<IMilitaryDataAppService>().Save(new MilitaryDataSaveDto { EmployeeCode = code, CertificationNumber = "M" + code, District = "North" });
        JobRows.Payroll(payroll, code, ("M" + code, "North"));
        // Saving again for the same employee edits the row; payroll still returns one row, now
        // with the new district.
        Service<IMilitaryDataAppService>().Save(new MilitaryDataSaveDto { EmployeeCode = code, CertificationNumber = "M" + code, District = "South" });
        JobRows.Payroll(payroll, code, ("M" + code, "South"));
        Assert.Equal("South", Service<IMilitaryDataAppService>().GetById(code).District);
        // Quick search on the certification number finds only this employee.
        Assert.Equal([code], Service<IMilitaryDataAppService>().GetAll(new() { IsQuickSearch = true, SrchQuickSearch = "M" + code }).Items.Select(p => p.EmployeeCode));

        Service<IMilitaryDataAppService>().Delete(code);
        JobRows.Payroll<(string, string)>(payroll, code);
        // A second delete of the same employee is refused as not found.
        NotFound(() => Service<IMilitaryDataAppService>().Delete(code));
    }

    [Fact]
    public void Penalties()
    {
        var code = JobRows.Employee().EmployeeCode;
        // Month 5 appears in both Date and Period; the period-month search below finds the penalty
        // with 5 and not with 6.
        var model = new PenaltiesSaveDto { EmployeeCode = code, PenaltyCode = 5, Date = new DateTime(2025, 5, 1), Amount = 2, EventDescription = "late", Period = 5, PYear = 2025 };
        Service<IPenaltiesAppService>().Save(model, null);
        Assert.Equal(model.Serial + 1, Service<IPenaltiesAppService>().GetNextSerial());
        const string payroll = "SELECT EmployeeCode, Amount, AddBy, LastChangeBy FROM Penalties WHERE Serial = @Key";
        // On add, payroll names this user as adder with no last changer; the amount is read back
        // as a double.
        JobRows.Payroll(payroll, model.Serial, (code, 2.0, user.UserName, (string)null));
        model.Amount = 1;
        Service<IPenaltiesAppService>().Save(model, model.EmployeePenaltyCode);
        // After the edit the amount is 1 and this user is also the last changer.
        JobRows.Payroll(payroll, model.Serial, (code, 1.0, user.UserName, user.UserName));
        var service = Service<IPenaltiesAppService>();
        Assert.Equal(1, service.GetById(model.EmployeePenaltyCode).Amount);
        Assert.Equal([model.EmployeePenaltyCode], service.GetAllSearch(new SearchPenaltiesModel { ShrEmployeeCode = code }).Items.Select(p => p.EmployeePenaltyCode));
        // A period month finds that month's penalties only.
        Assert.Empty(service.GetAllSearch(new SearchPenaltiesModel { ShrEmployeeCode = code, SrchPeriodMonth = 6 }).Items);
        Assert.Single(service.GetAllSearch(new SearchPenaltiesModel { ShrEmployeeCode = code, SrchPeriodMonth = 5 }).Items);
        // The level for list entry 5 is this penalty, the employee's only one with code 5.
        Assert.Equal(model.Serial, service.GetEmployeePenaltyLevel(code, 5).Serial);

        Service<IPenaltiesAppService>().Remove(model.EmployeePenaltyCode);
        // No expected rows, so the remove must also delete the payroll row.
        JobRows.Payroll<(int, double, string, string)>(payroll, model.Serial);
        // Editing a penalty that is gone is refused.
        NotFound(() => Service<IPenaltiesAppService>().Save(model, model.EmployeePenaltyCode));
    }
}
