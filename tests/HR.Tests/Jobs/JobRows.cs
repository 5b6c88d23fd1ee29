using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DALTATO.Dapper;
using System.Text.Json;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// Rows the tests need first, calls made as a user, and the payroll stand-in's rows polled until
/// a sync has landed.
/// </summary>
static class JobRows
{
    // Steps of 1000 leave room for the codes the database hands out after the highest one.
    static int next = 800_000_000 + Random.Shared.Next(100_000) * 1000;

    public static int Next() => Interlocked.Add(ref next, 1000);

    /// <summary>A fresh context from the program's DI, for setting up rows and reading them back.</summary>
    public static HRContext Db() => TestApp.Service<HRContext>();

    public static T Saved<T>(T entity)
    {
        using var db = Db();
        db.Add(entity);
        db.SaveChanges();
        return entity;
    }

    public static Employee Employee(Action<Employee> set = null)
    {
        var code = Next();
        var employee = new Employee { EmployeeCode = code, FileNumber = code, Name = Api.Unique("Emp"), Arabic_Name = Api.Unique("Emp"), Active = 1, HiringDate = new DateTime(2020, 1, 1),
            EmployeeType = 0, Audit = new() { CreationDate = DateTime.Now } };
        set?.Invoke(employee);
        return Saved(employee);
    }

    /// <summary>An employee in the section and position of a place (a code from Place).</summary>
    public static Employee Employee(string place, Action<Employee> set = null) => Employee(p =>
    {
        p.SectionCode = p.PositionCode = place;
        set?.Invoke(p);
    });

    /// <summary>A new section and position under one code; the section is named "Hall " and the code.</summary>
    public static string Place()
    {
        var code = "PJ" + Next();
        Saved(new Section { SectionCode = code, Name = "Hall " + code, Arabic_Name = code });
        Saved(new Position { PositionCode = code, Name = code, Arabic_Name = code });
        return code;
    }

    /// <summary>A new location under the next free code (the codes are not generated).</summary>
    public static byte Location()
    {
        using var db = Db();
        var code = (byte)((db.Set<Location>().Max(p => (int?)p.LocationCode) ?? 0) + 1);
        return Saved(new Location { LocationCode = code, Name = "L" + code, Arabic_Name = "L" + code }).LocationCode;
    }

    public static int Band(string insurable = null, bool? insuranceBasicSalary = null) =>
        Saved(new Basis { BandCode = Next(), Name = "B", Arabic_Name = "B", Insurable = insurable, InsuranceBasicSalary = insuranceBasicSalary, Audit = new() }).BandCode;

    public static SecurityUser User(int? employeeCode = null)
    {
        var code = Next();
        return Saved(new SecurityUser { SecurityUserCode = code, EmployeeCode = employeeCode, UserName = "user" + code });
    }

    /// <summary>Calls made as the given user (the ActionBy header the controllers read); the tests run one at a time.</summary>
    public static async Task<T> As<T>(int user, Func<Task<T>> calls)
    {
        var headers = TestApp.Instance.Client.DefaultRequestHeaders;
        headers.Add("ActionBy", user.ToString());
        try { return await calls(); }
        finally { headers.Remove("ActionBy"); }
    }

    public static Task As(int user, Func<Task> calls) => As(user, async () => { await calls(); return 0; });

    /// <summary>The codes of a list, or of a search result's items.</summary>
    public static int[] Codes(JsonElement rows, string key = "employeeCode") =>
        (rows.ValueKind == JsonValueKind.Object ? rows.GetProperty("items") : rows).EnumerateArray().Select(p => p.Int(key)).ToArray();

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
