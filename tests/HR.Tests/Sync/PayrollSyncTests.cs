/*
 * Calls the payroll sync classes directly, without the app services, and checks the rows they
 * leave in the payroll database. Some effects are awaited after the call returns: the branch flag
 * and the console report of a failure are polled for up to five seconds. The tests cover field
 * cutting and parsing for bands, adds that find an existing row, promotion snapshots through add,
 * edit and delete, and a calculation program writing much output to both streams.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Personal;
using DALTATO.Dapper;
using Dapper;
using HR.Tests.Jobs;
using Models.HR;
using SyncWithPayRoll.HR;
using SyncWithPayRoll.HR.Personal;
using System.Data.SqlClient;
using Xunit;

namespace HR.Tests.Sync;

/// <summary>
/// The payroll sync rules no job reaches: the branch flag SyncDataFromERPToPayroll raised after a
/// write, the band's cut names and parsed tax code, an add that finds the row already in payroll,
/// the promotion's band snapshots replaced on edit and restored on delete, a failed sync reported,
/// and the calculation program's output read while it runs.
/// </summary>
public class PayrollSyncTests
{
    /// <summary>
    /// Branch configuration key the band sync sets back to true once its write has landed.
    /// </summary>
    const string Flag = "SyncDataFromERPToPayroll";

    public PayrollSyncTests() => _ = TestApp.Instance;

    /// <summary>
    /// Reads the flag from the branch database; Single throws unless exactly one row holds the key.
    /// </summary>
    static string FlagValue() => DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
        "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey = @Key", new() { { "Key", Flag } }).Single();

    [Fact]
    public void BasisCutsNamesParsesTaxCodeAndIsUpdatedAndDeleted()
    {
        // A 45-character name and a 12-letter short name, longer than payroll keeps; the tax code
        // text 15 must arrive as the number 15.
        var band = new Basis { BandCode = JobRows.Next(), Name = new string('n', 45), SName = "abcdefghijkl", Tax2020Code = "15", Taxable = true };
        const string sql = "SELECT Name, SName, Tax2020Code, Taxable FROM Basis WHERE BandCode = @Key";
        // The branch flag, lowered here, is raised again once the write has landed.
        using (var branch = new SqlConnection(ConnectionManager.BranchConnectionString))
            branch.Execute("UPDATE ConfigParameter SET ConfigValue = @Value WHERE ConfigKey = @Key", new { Value = "false", Key = Flag });
        SyncBasisWithPayRoll.SyncWithPayRoll(band, true);
        // Payroll holds the name cut to 40 characters and the short name cut to 10.
        JobRows.Payroll(sql, band.BandCode, (new string('n', 40), "abcdefghij", (int?)15, true));
        // Polled every 50 ms for up to five seconds, because the flag may be raised after the sync
        // returns.
        var until = DateTime.Now.AddSeconds(5);
        while (FlagValue() != "true" && DateTime.Now < until)
            Thread.Sleep(50);
        Assert.Equal("true", FlagValue());

        // Text that is no number goes to payroll as NULL.
        band.Name = "Bonus";
        band.Tax2020Code = "A1";
        // False makes this an update of the existing band row.
        SyncBasisWithPayRoll.SyncWithPayRoll(band, false);
        // The short name keeps its cut value, the new name fits whole, and A1 is not a number, so
        // the tax code is null.
        JobRows.Payroll(sql, band.BandCode, ("Bonus", "abcdefghij", (int?)null, true));
        SyncBasisWithPayRoll.SyncDeleteBasis(band.BandCode);
        // No expected rows, so the band must be gone from payroll after the delete.
        JobRows.Payroll<(string, string, int?, bool)>(sql, band.BandCode);
    }

    [Fact]
    public void PromotionAppliesNewValuesAndItsDeleteRestoresOldOnes()
    {
        var (creator, modifier) = (JobRows.User(), JobRows.User());
        var code = JobRows.Next();
        double serial = JobRows.Next();
        // The employee goes into payroll first with section S1, basic 1000 and bands 1 and 2, the
        // state the promotion's delete must restore.
        SyncEmployeeWithPayRoll.SyncWithPayRoll(new Employee
        {
            EmployeeCode = code, SectionCode = "S1", BasicSalary = 1000, Audit = new() { CreationDate = DateTime.Now },
            SalaryDetails = [new() { EmployeeCode = code, BandCode = 1, Amount = 1000 }, new() { EmployeeCode = code, BandCode = 2, Amount = 500 }]
        }, true);
        // Only band 1 is in the snapshot, so band 2 keeps 500 through every step.
        var promotion = new Promotion
        {
            Serial = serial, EmployeeCode = code, Comment = "first", OldSection = "S1", NewSection = "S2", OldBasicSalary = 1000, NewBasicSalary = 1200, Fixedinsurance = 900,
            Audit = new() { CreatedBy = creator.SecurityUserCode, CreationDate = DateTime.Now },
            SalaryDetailOlds = [new() { EmployeeCode = code, BandCode = 1, Amount = 1000, NewAmount = 1200, LinkSerial = serial }]
        };
        const string sql = "SELECT Comment, FixedInsurance, RecordAddBy, RecordLastChangeBy FROM Promotions WHERE Serial = @Key";
        // Checks the employee's section and basic, the band amounts in band order, and the
        // NewAmount of every snapshot row.
        void Holds(string section, double basic, double[] amounts, double[] snapshots)
        {
            JobRows.Payroll("SELECT SectionCode, BasicSalary FROM Employees WHERE EmployeeCode = @Key", code, (section, basic));
            JobRows.Payroll("SELECT Amount FROM Salary_Details WHERE EmployeeCode = @Key ORDER BY BandCode", code, amounts);
            JobRows.Payroll("SELECT NewAmount FROM Salary_DetailsOld WHERE EmployeeCode = @Key", code, snapshots);
        }
        // True adds: payroll records the creator as adder with no changer and applies the new
        // section, basic and band 1 amount.
        SyncPromotion.SyncWithPayRoll(promotion, true);
        JobRows.Payroll(sql, serial, ("first", 900.0, creator.UserName, (string)null));
        Holds("S2", 1200, [1200, 500], [1200]);
        // An edit replaces the band snapshots instead of adding a second set.
        promotion.Comment = "second";
        promotion.NewBasicSalary = 1300;
        promotion.SalaryDetailOlds.Single().NewAmount = 1300;
        promotion.Audit.ModifiedBy = modifier.SecurityUserCode;
        // False edits: the modifier becomes last changer, the new values replace the old, and band
        // 1 still has exactly one snapshot.
        SyncPromotion.SyncWithPayRoll(promotion, false);
        JobRows.Payroll(sql, serial, ("second", 900.0, creator.UserName, modifier.UserName));
        Holds("S2", 1300, [1300, 500], [1300]);
        // Delete removes the promotion and its snapshots and puts back the old section, basic and
        // band 1 amount.
        SyncPromotion.SyncDelete(promotion);
        JobRows.Payroll<(string, double, string, string)>(sql, serial);
        Holds("S1", 1000, [1000, 500], []);
    }

    [Fact]
    public void PromotionIsCopiedWhenNoBandOfTheEmployeeIsInItsSnapshot()
    {
        double serial = JobRows.Next();
        var promotion = new Promotion
        {
            Serial = serial, EmployeeCode = JobRows.Next(), Comment = "no bands", Audit = new() { CreationDate = DateTime.Now },
            SalaryDetailOlds = [new() { BandCode = 1, Amount = 1000, NewAmount = 1200, LinkSerial = serial }]
        };
        // The employee has no bands in payroll, so none matches the snapshot's band 1; the
        // promotion row must still be written.
        SyncPromotion.SyncWithPayRoll(promotion, true);
        JobRows.Payroll("SELECT Comment FROM Promotions WHERE Serial = @Key", serial, "no bands");
    }

    [Fact]
    public void FailedSyncIsReportedOnTheConsole()
    {
        var log = new StringWriter();
        var console = Console.Error;
        // Swapped for a synchronized writer because the report may be written from another thread
        // while the test reads it.
        Console.SetError(TextWriter.Synchronized(log));
        try
        {
            // A second add of the same employee breaks payroll's key.
            var military = new MilitaryData { EmployeeCode = JobRows.Next(), District = "D" };
            SyncMilitaryDataWithPayRoll.SyncWithPayRoll(military, true);
            JobRows.Payroll("SELECT District FROM MilitaryData WHERE EmployeeCode = @Key", military.EmployeeCode, "D");
            // The same add again hits the key already in payroll; the failure is not thrown here
            // but must appear on the error stream within five seconds.
            SyncMilitaryDataWithPayRoll.SyncWithPayRoll(military, true);
            var until = DateTime.Now.AddSeconds(5);
            while (!log.ToString().Contains("payroll sync failed") && DateTime.Now < until)
                Thread.Sleep(50);
            Assert.Contains("payroll sync failed", log.ToString());
        }
        finally
        {
            // Restored even when the assertion fails, so later tests write to the real error
            // stream.
            Console.SetError(console);
        }
    }

    [Fact]
    public void CalculationProgramWithLongOutputIsWaitedFor()
    {
        // Temporary folder for a script under the program name the sync runs; the trailing slash
        // lets the folder and file name be joined below.
        var folder = Directory.CreateTempSubdirectory("hr-calc-").FullName + "/";
        // The script writes 300000 bytes to standard output and as many to standard error, more
        // than a typical pipe buffer, so it only ends if both streams are drained.
        File.WriteAllText(folder + "DALTATOServices.exe", "#!/bin/sh\nhead -c 300000 /dev/zero | tr '\\0' x\nhead -c 300000 /dev/zero | tr '\\0' y >&2\n");
        File.SetUnixFileMode(folder + "DALTATOServices.exe", UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var run = Task.Run(() => SyncCommon.DALTATOServicesExec(new DALTATOServicesDto { Action = "A", SolutionPhysicalPath = folder }));
        // The call must return within 20 seconds; a run blocked on a full pipe fails here.
        Assert.True(run.Wait(TimeSpan.FromSeconds(20)));
    }

    [Fact]
    public void WorkCubeAddOfAnExistingEmployeeUpdates()
    {
        var cube = new WorkCube { EmployeeCode = JobRows.Next(), CubeIssueNumber = "A1", CubeIssuePlace = "Cairo" };
        const string sql = "SELECT CubeIssueNumber, CubeIssuePlace FROM WorkCube WHERE EmployeeCode = @Key";
        // True adds; the second add below finds the row already in payroll.
        SyncWorkCubeWithPayRoll.SyncWithPayRoll(cube, true);
        JobRows.Payroll(sql, cube.EmployeeCode, ("A1", "Cairo"));
        cube.CubeIssueNumber = "B2";
        SyncWorkCubeWithPayRoll.SyncWithPayRoll(cube, true);
        // The second add updated the existing row: one row, the new number, the same place.
        JobRows.Payroll(sql, cube.EmployeeCode, ("B2", "Cairo"));
    }

    [Fact]
    public void EmployeeHealthIDCardAddOfAnExistingEmployeeUpdates()
    {
        var card = new EmployeeHealthIDCard { EmployeeCode = JobRows.Next(), CardNumber = "C1", HealthIDTypeCode = 1 };
        const string sql = "SELECT CardNumber, HealthIDTypeCode FROM EmployeeHealthIDCard WHERE EmployeeCode = @Key";
        // True adds; the second add below finds the card already in payroll.
        SyncEmployeeHealthIDCardWithPayRoll.SyncWithPayRoll(card, true);
        JobRows.Payroll(sql, card.EmployeeCode, ("C1", 1));
        card.CardNumber = "C2";
        SyncEmployeeHealthIDCardWithPayRoll.SyncWithPayRoll(card, true);
        // The second add updated the existing row: one row with the new card number and the same
        // type.
        JobRows.Payroll(sql, card.EmployeeCode, ("C2", 1));
    }
}
