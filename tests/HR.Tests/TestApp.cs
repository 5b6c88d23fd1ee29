using DAL.HR;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HR.Tests;

/// <summary>
/// The real program over stand-in databases in a temp folder, started once for the whole run.
/// </summary>
public sealed class TestApp : WebApplicationFactory<Program>
{
    public static readonly string Folder = Directory.CreateTempSubdirectory("hr-tests-").FullName;
    static readonly Lazy<TestApp> instance = new(() =>
    {
        var app = new TestApp();
        app.Client = app.CreateClient();
        return app;
    });

    public static TestApp Instance => instance.Value;
    public HttpClient Client { get; private set; }

    static TestApp()
    {
        Environment.SetEnvironmentVariable("dbServer", Folder);
        Environment.SetEnvironmentVariable("dbClientServer", Folder);
        Environment.SetEnvironmentVariable("ErpPhysicalPath", Path.Combine(Folder, "erp"));
    }

    /// <summary>A unit of work on its own context, as the program's DI builds it.</summary>
    public static IUnitOfWork NewUnitOfWork() => Instance.Services.CreateScope().ServiceProvider.GetRequiredService<IUnitOfWork>();

    public static T Service<T>() => Instance.Services.CreateScope().ServiceProvider.GetRequiredService<T>();
}
