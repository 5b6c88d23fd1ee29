using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Attendance;
using DAL.HR.Entities.Personal;
using DALTATO.Dapper;
using Dapper;
using SyncWithPayRoll.HR;
using SyncWithPayRoll.HR.Attendance;
using SyncWithPayRoll.HR.Personal;
using System.Data.SqlClient;
using System.Text.Json;
using Xunit;

namespace HR.Tests.Sync;

/// <summary>
/// Each payroll sync class's add, update and delete against the stand-in payroll database: the rows
/// that land, and the branch flag SyncDataFromERPToPayroll raised after each write.
/// </summary>
public class PayrollSyncTests
{
    const string Flag = "SyncDataFromERPToPayroll";
    static int lastCode = 700_000_000 + Random.Shared.Next(20_000) * 1000;

    public PayrollSyncTests() => _ = TestApp.Instance;

    static int NewCode() => Interlocked.Increment(ref lastCode);

    static SecurityUser NewUser()
    {
        var code = NewCode();
        var user = new SecurityUser { SecurityUserCode = code, UserName = "user" + code };
        using var context = TestApp.Service<HRContext>();
        context.Add(user);
        context.SaveChanges();
        return user;
    }

    static List<T> Rows<T>(string sql, object key) =>
        DapperDataLayer.Query<T>(ConnectionManager.PayrollConnectionString, sql, new() { { "Key", key } }).ToList();

    static T Poll<T>(Func<T> read, Func<T, bool> done)
    {
        var until = DateTime.Now.AddSeconds(5);
        var value = read();
        while (!done(value) && DateTime.Now < until)
        {
            Thread.Sleep(50);
            value = read();
        }
        return value;
    }

    /// <summary>
    /// Lowers the branch flag, runs the sync, then waits up to 5 s for the payroll rows of sql
    /// (@Key = key) to satisfy done and for the flag to be raised again.
    /// </summary>
    static List<T> Step<T>(Action sync, string sql, object key, Func<List<T>, bool> done, bool raisesFlag = true)
    {
        using (var branch = new SqlConnection(ConnectionManager.BranchConnectionString))
            branch.Execute("UPDATE ConfigParameter SET ConfigValue = @Value WHERE ConfigKey = @Key", new { Value = "false", Key = Flag });
        sync();
        var rows = Poll(() => Rows<T>(sql, key), done);
        Assert.True(done(rows), JsonSerializer.Serialize(rows));
        if (raisesFlag)
            Assert.Equal("true", Poll(() => DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
                "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey = @Key", new() { { "Key", Flag } }).Single(), v => v == "true"));
        return rows;
    }

    [Fact]
    public void Basis_cuts_names_parses_tax_code_and_is_updated_and_deleted()
    {
        var band = new Basis { BandCode = NewCode(), Name = new string('n', 45), SName = "abcdefghijkl", Tax2020Code = "15", Taxable = true };
        const string sql = "SELECT * FROM Basis WHERE BandCode = @Key";
        var added = Step<Basis>(() => SyncBasisWithPayRoll.SyncWithPayRoll(band, true), sql, band.BandCode, r => r is [{ Tax2020Code: "15", Taxable: true }]);
        Assert.Equal((40, 10), (added[0].Name.Length, added[0].SName.Length));
        // Text that is no number goes to payroll as NULL.
        band.Name = "Bonus";
        band.Tax2020Code = "A1";
        Step<Basis>(() => SyncBasisWithPayRoll.SyncWithPayRoll(band, false), sql, band.BandCode, r => r is [{ Name: "Bonus", Tax2020Code: null }]);
        Step<Basis>(() => SyncBasisWithPayRoll.SyncDeleteBasis(band.BandCode), sql, band.BandCode, r => r is []);
    }

    [Fact]
    public void Employee_with_insurance_and_salary_bands_is_added_updated_and_deleted()
    {
        var code = NewCode();
        SalaryDetail Band(int band, double amount) => new() { EmployeeCode = code, BandCode = band, Amount = amount };
        var employee = new Employee
        {
            EmployeeCode = code, Name = "Sara", Active = 1, Audit = new() { CreationDate = DateTime.Now },
            SocialInsurance = new() { BasicEmployeeShare = 0.11 }, SalaryDetails = [Band(1, 100), Band(2, 200)]
        };
        const string bands = "SELECT * FROM Salary_Details WHERE EmployeeCode = @Key ORDER BY BandCode";
        const string head = "SELECT e.Name, s.BasicEmployeeShare FROM Employees e JOIN SocialInsurance s ON s.EmployeeCode = e.EmployeeCode WHERE e.EmployeeCode = @Key";
        Step<SalaryDetail>(() => SyncEmployeeWithPayRoll.SyncWithPayRoll(employee, true), bands, code, r => r is [{ BandCode: 1, Amount: 100 }, { BandCode: 2, Amount: 200 }]);
        Assert.Equal(("Sara", 0.11), Rows<(string, double)>(head, code).Single());
        // Bands the employee no longer has are deleted, kept ones updated, new ones inserted.
        employee.Name = "Sara Ali";
        employee.SocialInsurance.BasicEmployeeShare = 0.12;
        employee.SalaryDetails = [Band(2, 250), Band(3, 300)];
        Step<SalaryDetail>(() => SyncEmployeeWithPayRoll.SyncWithPayRoll(employee, false), bands, code, r => r is [{ BandCode: 2, Amount: 250 }, { BandCode: 3, Amount: 300 }]);
        Assert.Equal(("Sara Ali", 0.12), Rows<(string, double)>(head, code).Single());
        Step<SalaryDetail>(() => SyncEmployeeWithPayRoll.SyncDeleteEmployee(code), bands, code, r => r is []);
        Assert.Empty(Rows<int>("SELECT EmployeeCode FROM Employees WHERE EmployeeCode = @Key UNION ALL SELECT EmployeeCode FROM SocialInsurance WHERE EmployeeCode = @Key", code));
    }

    [Fact]
    public void Resignation_updates_employee_and_replaces_reasons()
    {
        var user = NewUser();
        var employee = new Employee { EmployeeCode = NewCode(), Name = "Omar", Active = 1 };
        SyncEmployeeWithPayRoll.AddEmployee(employee, ConnectionManager.PayrollConnectionString);
        var day = new DateTime(2025, 3, 1);
        EmployeeResignationReason Reason(byte code) => new() { EmployeeCode = employee.EmployeeCode, ResignationCode = code, Audit = new() { CreatedBy = user.SecurityUserCode, CreationDate = day.AddHours(14.5) } };
        const string sql = "SELECT ResignationCode, RecordAddBy, RecordAddDate FROM EmployeeResignationReasons WHERE EmployeeCode = @Key ORDER BY ResignationCode";
        employee.Active = 0;
        employee.ResignationDate = day;
        employee.WorkQuitTypeCode = 2;
        // Reasons carry the creator's user name and the creation day without its time.
        Step<(byte, string, DateTime)>(() => SyncEmployeeResignation.SyncWithPayRoll(employee, [Reason(1), Reason(2)]), sql, employee.EmployeeCode,
            r => r.SequenceEqual<(byte, string, DateTime)>([(1, user.UserName, day), (2, user.UserName, day)]));
        var stored = Rows<Employee>("SELECT * FROM Employees WHERE EmployeeCode = @Key", employee.EmployeeCode).Single();
        Assert.Equal<(DateTime?, byte?, int?)>((day, 0, 2), (stored.ResignationDate, stored.Active, stored.WorkQuitTypeCode));
        Step<(byte, string, DateTime)>(() => SyncEmployeeResignation.SyncWithPayRoll(employee, [Reason(3)]), sql, employee.EmployeeCode, r => r is [(3, _, _)]);
        Step<(byte, string, DateTime)>(() => SyncEmployeeResignation.SyncDeleteResignationReasons(employee.EmployeeCode), sql, employee.EmployeeCode, r => r is []);
    }

    [Fact]
    public void Promotion_applies_new_values_and_its_delete_restores_old_ones()
    {
        var (creator, modifier) = (NewUser(), NewUser());
        var code = NewCode();
        double serial = NewCode();
        SyncEmployeeWithPayRoll.SyncWithPayRoll(new Employee
        {
            EmployeeCode = code, SectionCode = "S1", BasicSalary = 1000, Audit = new() { CreationDate = DateTime.Now },
            SalaryDetails = [new() { EmployeeCode = code, BandCode = 1, Amount = 1000 }, new() { EmployeeCode = code, BandCode = 2, Amount = 500 }]
        }, true);
        var promotion = new Promotion
        {
            Serial = serial, EmployeeCode = code, Comment = "first", OldSection = "S1", NewSection = "S2", OldBasicSalary = 1000, NewBasicSalary = 1200, Fixedinsurance = 900,
            Audit = new() { CreatedBy = creator.SecurityUserCode, CreationDate = DateTime.Now },
            SalaryDetailOlds = [new() { EmployeeCode = code, BandCode = 1, Amount = 1000, NewAmount = 1200, LinkSerial = serial }]
        };
        const string sql = "SELECT * FROM Promotions WHERE Serial = @Key";
        void Holds(string section, double basic, double[] amounts, double[] snapshots)
        {
            Assert.Equal((section, basic), Rows<(string, double)>("SELECT SectionCode, BasicSalary FROM Employees WHERE EmployeeCode = @Key", code).Single());
            Assert.Equal(amounts, Rows<double>("SELECT Amount FROM Salary_Details WHERE EmployeeCode = @Key ORDER BY BandCode", code));
            Assert.Equal(snapshots, Rows<double>("SELECT NewAmount FROM Salary_DetailsOld WHERE EmployeeCode = @Key", code));
        }
        Step<Promotion>(() => SyncPromotion.SyncWithPayRoll(promotion, true), sql, serial, r => r is [{ Comment: "first", Fixedinsurance: 900 }]);
        Assert.Equal(creator.UserName, Rows<string>("SELECT RecordAddBy FROM Promotions WHERE Serial = @Key", serial).Single());
        Holds("S2", 1200, [1200, 500], [1200]);
        // An edit replaces the band snapshots instead of adding a second set.
        promotion.Comment = "second";
        promotion.NewBasicSalary = 1300;
        promotion.SalaryDetailOlds.Single().NewAmount = 1300;
        promotion.Audit.ModifiedBy = modifier.SecurityUserCode;
        Step<Promotion>(() => SyncPromotion.SyncWithPayRoll(promotion, false), sql, serial, r => r is [{ Comment: "second" }]);
        Assert.Equal(modifier.UserName, Rows<string>("SELECT RecordLastChangeBy FROM Promotions WHERE Serial = @Key", serial).Single());
        Holds("S2", 1300, [1300, 500], [1300]);
        Step<Promotion>(() => SyncPromotion.SyncDelete(promotion), sql, serial, r => r is []);
        Holds("S1", 1000, [1000, 500], []);
    }

    [Fact]
    public void Keeping_is_added_updated_and_deleted()
    {
        var keeping = new Keeping { Serial = NewCode(), EmployeeCode = NewCode(), KeepingValue = 100, KeepingTypeCode = 2, KeepingDeception = "held" };
        const string sql = "SELECT *, KeepingCode AS KeepingTypeCode FROM Keeping WHERE Serial = @Key";
        Step<Keeping>(() => SyncKeepingWithPayRoll.SyncWithPayRoll(keeping, true), sql, keeping.Serial, r => r is [{ KeepingValue: 100, KeepingTypeCode: 2, KeepingDeception: "held" }]);
        keeping.KeepingValue = 250;
        keeping.Retrieve = true;
        Step<Keeping>(() => SyncKeepingWithPayRoll.SyncWithPayRoll(keeping, false), sql, keeping.Serial, r => r is [{ KeepingValue: 250, Retrieve: true }]);
        Step<Keeping>(() => SyncKeepingWithPayRoll.SyncDeleteKeeping(keeping.Serial), sql, keeping.Serial, r => r is []);
    }

    [Fact]
    public void WorkCube_add_of_an_existing_employee_updates()
    {
        var cube = new WorkCube { EmployeeCode = NewCode(), CubeIssueNumber = "A1", CubeIssuePlace = "Cairo" };
        const string sql = "SELECT * FROM WorkCube WHERE EmployeeCode = @Key";
        Step<WorkCube>(() => SyncWorkCubeWithPayRoll.SyncWithPayRoll(cube, true), sql, cube.EmployeeCode, r => r is [{ CubeIssueNumber: "A1", CubeIssuePlace: "Cairo" }]);
        cube.CubeIssueNumber = "B2";
        Step<WorkCube>(() => SyncWorkCubeWithPayRoll.SyncWithPayRoll(cube, true), sql, cube.EmployeeCode, r => r is [{ CubeIssueNumber: "B2" }]);
        Step<WorkCube>(() => SyncWorkCubeWithPayRoll.SyncDeleteWorkCube(cube.EmployeeCode), sql, cube.EmployeeCode, r => r is []);
    }

    [Fact]
    public void EmployeeHealthIDCard_add_of_an_existing_employee_updates()
    {
        var card = new EmployeeHealthIDCard { EmployeeCode = NewCode(), CardNumber = "C1", HealthIDTypeCode = 1 };
        const string sql = "SELECT * FROM EmployeeHealthIDCard WHERE EmployeeCode = @Key";
        Step<EmployeeHealthIDCard>(() => SyncEmployeeHealthIDCardWithPayRoll.SyncWithPayRoll(card, true), sql, card.EmployeeCode, r => r is [{ CardNumber: "C1", HealthIDTypeCode: 1 }]);
        card.CardNumber = "C2";
        Step<EmployeeHealthIDCard>(() => SyncEmployeeHealthIDCardWithPayRoll.SyncWithPayRoll(card, true), sql, card.EmployeeCode, r => r is [{ CardNumber: "C2" }]);
        Step<EmployeeHealthIDCard>(() => SyncEmployeeHealthIDCardWithPayRoll.SyncDeleteEmployeeHealthIDCard(card.EmployeeCode), sql, card.EmployeeCode, r => r is []);
    }

    [Fact]
    public void HealthCard_is_added_updated_and_deleted()
    {
        var (branch, payroll) = (ConnectionManager.BranchConnectionString, ConnectionManager.PayrollConnectionString);
        var card = new HealthCard { EmployeeCode = NewCode(), CardNumber = "H1", InvoiceNumber = "I1" };
        const string sql = "SELECT * FROM HealthCard WHERE EmployeeCode = @Key";
        Step<HealthCard>(() => SyncHealthCardWithPayRoll.SyncWithPayRoll(branch, payroll, card, true), sql, card.EmployeeCode, r => r is [{ CardNumber: "H1", InvoiceNumber: "I1" }]);
        card.CardNumber = "H2";
        Step<HealthCard>(() => SyncHealthCardWithPayRoll.SyncWithPayRoll(branch, payroll, card, false), sql, card.EmployeeCode, r => r is [{ CardNumber: "H2" }]);
        Step<HealthCard>(() => SyncHealthCardWithPayRoll.SyncDeleteHealthCard(branch, payroll, card.EmployeeCode), sql, card.EmployeeCode, r => r is []);
    }

    [Fact]
    public void MilitaryData_is_added_updated_and_deleted()
    {
        var military = new MilitaryData { EmployeeCode = NewCode(), MilitaryCode = 1, District = "North" };
        const string sql = "SELECT * FROM MilitaryData WHERE EmployeeCode = @Key";
        Step<MilitaryData>(() => SyncMilitaryDataWithPayRoll.SyncWithPayRoll(military, true), sql, military.EmployeeCode, r => r is [{ MilitaryCode: 1, District: "North" }]);
        military.District = "South";
        Step<MilitaryData>(() => SyncMilitaryDataWithPayRoll.SyncWithPayRoll(military, false), sql, military.EmployeeCode, r => r is [{ District: "South" }]);
        Step<MilitaryData>(() => SyncMilitaryDataWithPayRoll.SyncDeleteMilitaryData(military.EmployeeCode), sql, military.EmployeeCode, r => r is []);
    }

    [Fact]
    public void Penalty_is_added_updated_and_deleted_with_user_names()
    {
        var (creator, modifier) = (NewUser(), NewUser());
        var penalty = new Penalties { Serial = NewCode(), EmployeeCode = NewCode(), PenaltyCode = 3, Amount = 50, PYear = 2025, AuditNavigation = new() { CreatedBy = creator.SecurityUserCode } };
        const string sql = "SELECT * FROM Penalties WHERE Serial = @Key";
        Step<Penalties>(() => SyncPenaltyWithPayRoll.SyncWithPayRoll(penalty, true), sql, penalty.Serial, r => r is [{ PenaltyCode: 3, Amount: 50, PYear: 2025 }]);
        penalty.Amount = 75;
        penalty.AuditNavigation.ModifiedBy = modifier.SecurityUserCode;
        Step<Penalties>(() => SyncPenaltyWithPayRoll.SyncWithPayRoll(penalty, false), sql, penalty.Serial, r => r is [{ Amount: 75 }]);
        Assert.Equal((creator.UserName, modifier.UserName), Rows<(string, string)>("SELECT AddBy, LastChangeBy FROM Penalties WHERE Serial = @Key", penalty.Serial).Single());
        Step<Penalties>(() => SyncPenaltyWithPayRoll.SyncDeletePenalty(penalty.Serial), sql, penalty.Serial, r => r is []);
    }

    [Fact]
    public void LeaveTransaction_is_added_updated_and_deleted_with_user_names()
    {
        var (creator, modifier) = (NewUser(), NewUser());
        var leave = new LeaveTransaction { Serial = NewCode(), EmployeeCode = NewCode(), VacationCode = 1, DaysCount = 2, Return = true, AuditNavigation = new() { CreatedBy = creator.SecurityUserCode } };
        const string sql = "SELECT * FROM LeaveTransaction WHERE Serial = @Key";
        Step<LeaveTransaction>(() => SyncLeaveTransactionWithPayRoll.SyncWithPayRoll(TestApp.NewUnitOfWork(), leave, true), sql, leave.Serial, r => r is [{ VacationCode: 1, DaysCount: 2, Return: true }]);
        leave.DaysCount = 3;
        leave.AuditNavigation.ModifiedBy = modifier.SecurityUserCode;
        Step<LeaveTransaction>(() => SyncLeaveTransactionWithPayRoll.SyncWithPayRoll(TestApp.NewUnitOfWork(), leave, false), sql, leave.Serial, r => r is [{ DaysCount: 3 }]);
        Assert.Equal((creator.UserName, modifier.UserName), Rows<(string, string)>("SELECT AddBy, LastChangeBy FROM LeaveTransaction WHERE Serial = @Key", leave.Serial).Single());
        Step<LeaveTransaction>(() => SyncLeaveTransactionWithPayRoll.SyncDeleteLeaveTransaction(TestApp.NewUnitOfWork(), leave.Serial), sql, leave.Serial, r => r is []);
    }

    [Fact]
    public void TimeSheets_are_updated_when_present_and_inserted_when_not()
    {
        var code = NewCode();
        TimeSheet Sheet(byte period, string day1) => new() { EmployeeCode = code, Period = period, PYear = 2025, Serial = 1, SectionCode = "S1", C01 = day1, C31 = "H" };
        const string sql = "SELECT EmployeeCode, Period, PYear, Serial, SectionCode, [01] AS C01, [31] AS C31 FROM TimeSheet WHERE EmployeeCode = @Key ORDER BY Period";
        // The sheet sync leaves the branch flag alone.
        Step<TimeSheet>(() => SyncTimeSheetWithPayRoll.SyncWithPayRoll([Sheet(1, "P")]), sql, code, r => r is [{ Period: 1, C01: "P", C31: "H" }], raisesFlag: false);
        Step<TimeSheet>(() => SyncTimeSheetWithPayRoll.SyncWithPayRoll([Sheet(1, "A"), Sheet(2, "P")]), sql, code, r => r is [{ Period: 1, C01: "A" }, { Period: 2, C01: "P", SectionCode: "S1" }], raisesFlag: false);
    }
}
