using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DALTATO.Dapper;
using System.Text.Json;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// Rows the personal and service job tests need first, and the payroll stand-in's rows polled
/// until a sync has landed.
/// </summary>
static class JobRows
{
    // Steps of 1000 leave room for the codes the database hands out after the highest one.
    static int next = 800_000_000 + Random.Shared.Next(100_000) * 1000;

    public static int Next() => Interlocked.Add(ref next, 1000);

    public static T Saved<T>(T entity)
    {
        using var db = TestApp.Service<HRContext>();
        db.Add(entity);
        db.SaveChanges();
        return entity;
    }

    public static Employee Employee(Action<Employee> set = null)
    {
        var code = Next();
        var employee = new Employee { EmployeeCode = code, FileNumber = code, Name = Api.Unique("Emp"), Arabic_Name = Api.Unique("Emp"), Active = 1, Audit = new() { CreationDate = DateTime.Now } };
        set?.Invoke(employee);
        return Saved(employee);
    }

    /// <summary>A new section and position under one code.</summary>
    public static string Place()
    {
        var code = "PJ" + Next();
        Saved(new Section { SectionCode = code, Name = code, Arabic_Name = code });
        Saved(new Position { PositionCode = code, Name = code, Arabic_Name = code });
        return code;
    }

    /// <summary>A new location under the next free code (the codes are not generated).</summary>
    public static byte Location()
    {
        using var db = TestApp.Service<HRContext>();
        var code = (byte)((db.Set<Location>().Max(p => (int?)p.LocationCode) ?? 0) + 1);
        return Saved(new Location { LocationCode = code, Name = "L" + code, Arabic_Name = "L" + code }).LocationCode;
    }

    public static int Band(string insurable = null, bool? insuranceBasicSalary = null) =>
        Saved(new Basis { BandCode = Next(), Name = "B", Arabic_Name = "B", Insurable = insurable, InsuranceBasicSalary = insuranceBasicSalary, Audit = new() }).BandCode;

    public static SecurityUser User()
    {
        var code = Next();
        return Saved(new SecurityUser { SecurityUserCode = code, UserName = "user" + code });
    }

    public static string Str(this JsonElement row, string name) => row.GetProperty(name).GetString();
    public static int Int(this JsonElement row, string name) => row.GetProperty(name).GetInt32();
    public static double Num(this JsonElement row, string name) => row.GetProperty(name).GetDouble();

    /// <summary>Waits up to 5 s for the payroll rows of sql (@Key = key) to be the expected ones.</summary>
    public static void Payroll<T>(string sql, object key, params T[] expected)
    {
        var until = DateTime.Now.AddSeconds(5);
        List<T> Rows() => DapperDataLayer.Query<T>(ConnectionManager.PayrollConnectionString, sql, new() { ["Key"] = key }).ToList();
        var rows = Rows();
        while (!rows.SequenceEqual(expected) && DateTime.Now < until)
        {
            Thread.Sleep(50);
            rows = Rows();
        }
        Assert.Equal(expected, rows);
    }
}
