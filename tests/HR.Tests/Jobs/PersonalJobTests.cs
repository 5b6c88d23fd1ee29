/*
 * Drives the HR personal-file endpoints through the shared test host with Api calls, after seeding
 * prerequisite rows (places, locations, bands, insurance types, contracts, users) directly through
 * JobRows. Each test builds request bodies as anonymous objects in the API's camelCase shape,
 * reads responses as JsonElement, and checks the HR side through later Get and search calls.
 * JobRows.Payroll then runs raw SQL against the payroll tables to confirm that saves, edits and
 * deletes were mirrored there. Some assertions depend on the acting user, so those calls run
 * inside JobRows.As, which changes what searches and pickers return.
 */
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using BLL.HR.AppServices;
using BLL.HR._IAppServices;
using DAL.HR.Entities;
using Models.HR.Resource;
using SharedKernel.Global.Helper;
using SharedKernel.Global.Resource;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// The personal-file jobs through the API: employees, their certificates and cards, contract
/// renewals, department changes, pay bands and the shared HR lookups, with the payroll rows the
/// employee, promotion, band and health ID card writes mirror.
/// </summary>
public class PersonalJobTests
{
    /// <summary>
    /// Reads TestApp.Instance and discards the value, so whatever that property sets up has
    /// happened before any test body calls the API.
    /// </summary>
    public PersonalJobTests() => _ = TestApp.Instance;

    /// <summary>
    /// Builds an insurance type with fixed names and an empty Audit, lets the caller set its rates,
    /// stores it through JobRows.Saved and returns the generated InsuranceCode. The delegate runs
    /// before the save, so every rate it sets is in the stored row.
    /// </summary>
    static byte Insurance(Action<InsuranceType> set)
    {
        var type = new InsuranceType { Name = "I", Arabic_Name = "I", Audit = new() };
        set(type);
        return JobRows.Saved(type).InsuranceCode;
    }

    /// <summary>
    /// One salary line as the API expects it. A serialAuto and employeeCode of 0 mark a line not
    /// tied to a stored one, and amount may be null. EmployeeMasterFile shows that a line sent
    /// without its serial still updates the stored line of the same band.
    /// </summary>
    static object Line(int band, double? amount, int serialAuto = 0, int employeeCode = 0) => new { serialAuto, employeeCode, bandCode = band, amount };

    /// <summary>
    /// The same place code goes into both sectionCode and positionCode, and the name fills both
    /// name fields. New employees are posted with a null employeeCode and fileNumber 0, and the
    /// server assigns both.
    /// </summary>
    static object EmployeeBody(string name, string place, byte location, byte insurance, int? employeeCode, int fileNumber, params object[] salaryDetails) =>
        new { employeeCode, fileNumber, name, arabic_Name = name, sectionCode = place, positionCode = place, locationCode = location, insuranceCode = insurance, salaryDetails };

    /// <summary>
    /// Passes when every given code appears in the listed codes. Other tests add rows to the same
    /// tables, so a full equality check would not hold.
    /// </summary>
    static void Listed(JsonElement rows, string key, params int[] codes) => Assert.Subset(JobRows.Codes(rows, key).ToHashSet(), codes.ToHashSet());

    [Fact]
    public async Task EmployeeMasterFile()
    {
        var place = JobRows.Place();
        var location = JobRows.Location();
        // BE 0.5 gives an employee share of half the insured basic, and BMAX 100000 is far above
        // the salaries here. That is why a total of 1500 yields a BasicEmployeeShare of 750, and a
        // total of 1200 yields 600.
        var insurance = Insurance(p => { p.BE = 0.5; p.BMAX = 100_000; });
        // Both bands are created with "B", so both lines count toward the insured basic: 0.5 ×
        // (1000 + 500) = 750. EmployeeSocialInsuranceCalculation shows that only "B" bands count.
        int band = JobRows.Band("B"), extra = JobRows.Band("B");
        // The expected file numbers for the two new employees are derived from this value:
        // fileNumber for the first post and fileNumber + 1 for the second.
        var fileNumber = (await Api.Get("api/Employee/GetNextFileNumber")).GetInt32();
        string[] names = [Api.Unique("A"), Api.Unique("B")];
        // A fresh code used as the acting user when creating both employees. The section picker
        // later returns only employees created by the acting user.
        var user = JobRows.Next();
        var saved = new List<JsonElement>();
        await JobRows.As(user, async () =>
        {
            // Each post carries a unique name and the same two lines (1000 and 500), so each new
            // employee has a totalSalary of 1500.
            foreach (var name in names)
                saved.Add(await Api.Post("api/Employee", EmployeeBody(name, place, location, insurance, null, 0, Line(band, 1000), Line(extra, 500))));
        });
        // New employees take the next file numbers.
        Assert.Equal([fileNumber, fileNumber + 1], saved.Select(p => p.Int("fileNumber")));
        // The employee codes are taken from the save responses, not predicted.
        int a = saved[0].Int("employeeCode"), b = saved[1].Int("employeeCode");
        var url = $"api/Employee/{a}";

        Listed(await Api.Get("api/Employee"), "employeeCode", a, b);
        var got = await Api.Get(url);
        // totalSalary is the sum of the lines: 1000 + 500 = 1500.
        Assert.Equal((names[0], 1500), (got.Str("name"), got.Num("totalSalary")));
        // Payroll mirrors the employee, the salary lines and the social insurance Save works out.
        const string head = "SELECT e.Name, e.TotalSalary, s.BasicEmployeeShare FROM Employees e JOIN SocialInsurance s ON s.EmployeeCode = e.EmployeeCode WHERE e.EmployeeCode = @Key";
        const string lines = "SELECT BandCode, Amount FROM Salary_Details WHERE EmployeeCode = @Key ORDER BY BandCode";
        // JobRows.Payroll runs the query with @Key bound to the employee code and compares the
        // rows it returns with the listed tuples.
        JobRows.Payroll(head, a, (names[0], 1500.0, 750.0));
        JobRows.Payroll(lines, a, (band, 1000.0), (extra, 500.0));

        // The edit keeps one line (sent back with its serial and employee), changes its amount and drops the other.
        var serial = got.GetProperty("customSalaryDetails").EnumerateArray().Single(p => p.Int("bandCode") == band).Int("serialAuto");
        var edited = Api.Unique("E");
        // Only the band line is sent, with its stored serial and employee code and a new amount of
        // 1200. The extra line is left out, so the save removes it.
        await Api.Put(url, EmployeeBody(edited, place, location, insurance, a, fileNumber, Line(band, 1200, serial, a)));
        got = await Api.Get(url);
        Assert.Equal((edited, 1200), (got.Str("name"), got.Num("totalSalary")));
        // The social insurance share follows the edit: 0.5 × 1200 = 600.
        JobRows.Payroll(head, a, (edited, 1200.0, 600.0));
        JobRows.Payroll(lines, a, (band, 1200.0));
        // A line sent without its serial updates the stored line of its band; a line may have no amount.
        await Api.Put(url, EmployeeBody(edited, place, location, insurance, a, fileNumber, Line(band, 1300), Line(extra, null)));
        // The null-amount line adds nothing, so the total is just the band line: 1300.
        Assert.Equal(1300, (await Api.Get(url)).Num("totalSalary"));
        // The type arguments are spelled out because a tuple holding a bare null cannot have its
        // element type inferred.
        JobRows.Payroll<(int, double?)>(lines, a, (band, 1300), (extra, null));
        // An employee stored without social insurance is edited and deleted like the others.
        var bare = JobRows.Employee(place).EmployeeCode;
        // This employee was seeded without a SocialInsurance row. The Put passes its code as both
        // employeeCode and fileNumber, and only a successful reply is required.
        await Api.Put($"api/Employee/{bare}", EmployeeBody(Api.Unique("N"), place, location, insurance, bare, bare, Line(band, 100)));
        // A second fresh employee, also without social insurance, is deleted. The call needs only
        // to succeed.
        await Api.Delete($"api/Employee/{JobRows.Employee(place).EmployeeCode}");

        // The edited name is unique, so the quick search must return exactly employee a.
        var found = await Api.Post("api/Employee/GetEmployeeSearch", Api.QuickSearch(edited));
        Assert.Equal([a], JobRows.Codes(found));
        // The picker offers the section's employees the user created, filtered by code and name.
        var picker = $"api/Employee/GetEmployeesBySectionAndFilter?locationCode={location}&sectionCode={place}";
        await JobRows.As(user, async () =>
        {
            // Run as the creating user. Both employees are in the section, and .Order() removes
            // any dependence on the order the endpoint returns them.
            Assert.Equal([a, b], JobRows.Codes(await Api.Get(picker)).Order());
            // The filter is the edited name, which matches only a.
            Assert.Equal([a], JobRows.Codes(await Api.Get(picker + "&filter=" + edited)));
        });
        // Outside the JobRows.As scope the acting user created neither employee, so the picker
        // returns nothing.
        Assert.Empty(JobRows.Codes(await Api.Get(picker)));

        await Api.Delete(url);
        // Deleting the same employee again is rejected with 400 and the NotFound message.
        Assert.Equal(Api.NotFound, (await Api.Delete(url, HttpStatusCode.BadRequest)).GetString());
        // With no expected rows, the check is that the delete also removed the payroll employee,
        // its SocialInsurance row and, below, its salary lines.
        JobRows.Payroll<(string, double, double)>(head, a);
        JobRows.Payroll<(int, double)>(lines, a);
    }

    [Fact]
    public async Task EmployeeSalaryDetailColumns()
    {
        var band = JobRows.Band();
        // The employee is seeded directly with one 700 line, so GetSalaryDetails is read without
        // any save through the API.
        var employee = JobRows.Employee(p => p.SalaryDetails = [new() { BandCode = band, Amount = 700 }]);
        // The endpoint returns lines for every employee, so the result is narrowed to this
        // employee before comparing.
        var rows = (await Api.Get("api/Employee/GetSalaryDetails")).EnumerateArray()
            .Where(p => p.Int("employeeCode") == employee.EmployeeCode).Select(p => (p.Int("bandCode"), p.Num("amount")));
        Assert.Equal([(band, 700.0)], rows);
    }

    /// <summary>
    /// The expected value comes from running TaxCalculationProcess in-process, and the reply must
    /// match it to six decimal places.
    /// </summary>
    [Fact]
    public async Task EmployeeMonthlyTax()
    {
        // The calculator's yearly tax on the monthly amount, spread over the months.
        Assert.Equal(new TaxCalculationProcess(10000).CalcMonthlyTaxes() / 12, (await Api.Get("api/Employee/CalcMonthlyTax?amount=10000")).GetDouble(), 6);
    }

    [Fact]
    public async Task EmployeeSocialInsuranceCalculation()
    {
        // The test values: minimum basic 1000, BMAX 8000, employee share 0.5, company share 0.25,
        // half of the "other" amount added, exemption cap 2000, and insurance basic salary cap
        // 2500.
        var insurance = Insurance(p => { p.MinimumBasic = 1000; p.BMAX = 8000; p.BE = 0.5; p.BC = 0.25; p.PercentOfSC = 0.5; p.MaximumExemption = 2000; p.MaximumInsuranceBasicSalary = 2500; });
        (double, double, double) Shares(JsonElement p) => (p.Num("maxBasic"), p.Num("basicEmployeeShare"), p.Num("basicCompanyShare"));
        // The insurable amount is held between the minimum basic and BMAX.
        Assert.Equal((1000, 500, 250), Shares(await Api.Get($"api/Employee/CalcMonthlyInsurance?insuranceCode={insurance}&insurableAmount=500")));
        // Of the two clamp cases, 500 is raised to the minimum 1000, giving shares 500 and 250.
        // Here 9000 is cut to BMAX 8000, giving 0.5 × 8000 = 4000 and 0.25 × 8000 = 2000.
        Assert.Equal((8000, 4000, 2000), Shares(await Api.Get($"api/Employee/CalcMonthlyInsurance?insuranceCode={insurance}&insurableAmount=9000")));

        // Only the "B" band counts: 3000 capped at the exemption 2000, plus half of 3000, gives a basic of 3500;
        // the insurance basic salary 3000 is capped at 2500 and health is 1% of it.
        int basic = JobRows.Band("b", true), other = JobRows.Band("V", true);
        // The "V" band line of 1000 is sent too, and the expected totals show it has no effect on
        // the basic.
        var result = await Api.Post("api/Employee/CalculateSocialInsurance", new { insuranceCode = insurance, salaryDetails = new[] { Line(basic, 3000), Line(other, 1000) } });
        // 3500 is below BMAX 8000, so it stands: 0.5 × 3500 = 1750 and 0.25 × 3500 = 875.
        Assert.Equal((3500, 1750, 875), Shares(result));
        Assert.Equal((2500, 25), (result.Num("insuranceBasicSalary"), result.Num("health")));
        // With no BMAX the basic is not capped.
        var uncapped = Insurance(p => { p.BE = 0.5; p.BC = 0.25; p.PercentOfPool = 100; });
        // This type has no BMAX or minimum basic set, and the expected result shows 3000 passing
        // through whole: 0.5 × 3000 = 1500 and 0.25 × 3000 = 750.
        Assert.Equal((3000, 1500, 750), Shares(await Api.Post("api/Employee/CalculateSocialInsurance", new { insuranceCode = uncapped, salaryDetails = new[] { Line(basic, 3000) } })));
    }

    [Fact]
    public async Task EmployeeCriminalInvestigation()
    {
        Employee a = JobRows.Employee(), b = JobRows.Employee();
        int code = a.EmployeeCode;
        // Every certificate has the same issue date, and oldValue is null unless a value is given.
        object Body(int employeeCode, string cardNumber, int? oldValue = null) => new { employeeCode, cardNumber, issueDate = new DateTime(2025, 1, 5), oldValue };
        foreach (var employee in new[] { a, b })
            Assert.Equal(employee.EmployeeCode, (await Api.Post("api/EmployeeCriminalInvestigation", Body(employee.EmployeeCode, "C" + employee.EmployeeCode))).Int("employeeCode"));
        var url = $"api/EmployeeCriminalInvestigation/{code}";

        var listed = await Api.Get("api/EmployeeCriminalInvestigation");
        Listed(listed, "employeeCode", code, b.EmployeeCode);
        // The list shows the employee and dates as the search does.
        var row = listed.EnumerateArray().Single(p => p.Int("employeeCode") == code);
        // The list formats the employee as "code-name" and the issue date as yyyy-MM-dd.
        Assert.Equal(($"{code}-{a.Name}", "2025-01-05"), (row.Str("employeeName"), row.Str("issueDateStr")));
        var got = await Api.Get(url);
        // The certificate was posted without an oldValue, yet it comes back holding the employee
        // code. The Put below sends that value back.
        Assert.Equal(("C" + code, code), (got.Str("cardNumber"), got.Int("oldValue")));
        await Api.Put(url, Body(code, "D" + code, code));
        Assert.Equal("D" + code, (await Api.Get(url)).Str("cardNumber"));
        // Search finds the certificate by the employee's name.
        var found = (await Api.Post("api/EmployeeCriminalInvestigation/GetEmployeeCriminalInvestigationSearch", Api.QuickSearch(a.Name))).GetProperty("items").EnumerateArray().Single();
        Assert.Equal(("D" + code, "2025-01-05"), (found.Str("cardNumber"), found.Str("issueDateStr")));

        // One certificate per employee, and an edit may not move it to another employee.
        Assert.Equal(HRCommonRes.EmployeeCriminalInvestigationAlreadyExistsMsg, (await Api.Post("api/EmployeeCriminalInvestigation", Body(code, "X"), HttpStatusCode.BadRequest)).GetString());
        // The Put targets a's certificate but names a fresh employee code, with oldValue still a's
        // code, and is rejected.
        Assert.Equal(HRCommonRes.EmployeeCriminalInvestigationCanNotChangeEmployeeMsg, (await Api.Put(url, Body(JobRows.Next(), "X", code), HttpStatusCode.BadRequest)).GetString());
        await Api.Delete(url);
        // After the delete, a Get for the same employee answers 400 with the NotFound message.
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
    }

    [Fact]
    public async Task EmployeeHealthIDCard()
    {
        // Both codes are fresh numbers from JobRows.Next; no employee rows are created for them
        // here.
        int a = JobRows.Next(), b = JobRows.Next();
        object Body(int employeeCode, string cardNumber) => new { employeeCode, cardNumber, issuePlace = "Cairo", healthIDTypeCode = 2 };
        foreach (var code in new[] { a, b })
            await Api.Post("api/EmployeeHealthIDCard", Body(code, "H" + code));
        var url = $"api/EmployeeHealthIDCard/{a}";
        // The card is read back from the payroll EmployeeHealthIDCard table to confirm each write
        // was mirrored there.
        const string payroll = "SELECT CardNumber, HealthIDTypeCode FROM EmployeeHealthIDCard WHERE EmployeeCode = @Key";

        Listed(await Api.Get("api/EmployeeHealthIDCard"), "employeeCode", a, b);
        Assert.Equal("H" + a, (await Api.Get(url)).Str("cardNumber"));
        JobRows.Payroll(payroll, a, ("H" + a, 2));
        await Api.Put(url, Body(a, "E" + a));
        Assert.Equal("E" + a, (await Api.Get(url)).Str("cardNumber"));
        JobRows.Payroll(payroll, a, ("E" + a, 2));
        // The quick search matches the edited card number, which only a has.
        Assert.Equal([a], JobRows.Codes((await Api.Post("api/EmployeeHealthIDCard/GetEmployeeHealthIDCardSearch", Api.QuickSearch("E" + a)))));

        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
        JobRows.Payroll<(string, int)>(payroll, a);
        // Deleting a's card leaves b's payroll row untouched.
        JobRows.Payroll(payroll, b, ("H" + b, 2));
    }

    [Fact]
    public async Task BasisBands()
    {
        // Bands are added under the next codes; the second is hidden.
        var a = (await Api.Get("api/Basis/GetNextBandCode")).GetInt32();
        // Both codes are fixed before posting, and each post sends its bandCode explicitly.
        int b = a + 1;
        string[] names = [Api.Unique("A"), Api.Unique("B")];
        await Api.Post("api/Basis", new { bandCode = a, name = names[0], arabic_Name = names[0], insurable = "B" });
        await Api.Post("api/Basis", new { bandCode = b, name = names[1], arabic_Name = names[1], hide = true });
        // Binding one key covers both bands: @Key is a and @Key + 1 is b.
        const string payroll = "SELECT BandCode, Name FROM Basis WHERE BandCode IN (@Key, @Key + 1) ORDER BY BandCode";
        JobRows.Payroll(payroll, a, (a, names[0]), (b, names[1]));
        // After b is stored, the next code offered is b + 1.
        Assert.Equal(b + 1, (await Api.Get("api/Basis/GetNextBandCode")).GetInt32());
        Listed(await Api.Get("api/Basis"), "bandCode", a, b);
        Listed(await Api.Get("api/Basis/GetList"), "bandCode", a, b);
        var profile = JobRows.Codes(await Api.Get("api/Basis/GetListEmployeeProfile"), "bandCode");
        // The employee-profile list leaves out the hidden band b, while the other two lists
        // include it.
        Assert.True(profile.Contains(a) && !profile.Contains(b));

        var url = $"api/Basis/{a}";
        var edited = Api.Unique("E");
        // The body carries no bandCode, so the code in the URL picks the row.
        await Api.Put(url, new { name = edited, arabic_Name = edited });
        Assert.Equal(edited, (await Api.Get(url)).Str("name"));
        JobRows.Payroll(payroll, a, (a, edited), (b, names[1]));
        Assert.Equal([a], JobRows.Codes(await Api.Post("api/Basis/GetBasisSearch", Api.QuickSearch(edited)), "bandCode"));
        // Posting with b's code again is rejected, and the message is the label formatted with
        // that code.
        Assert.Equal(string.Format(HRCommonRes.SerialEnteredUsedBeforeLabel, b), (await Api.Post("api/Basis", new { bandCode = b, name = "X", arabic_Name = "X" }, HttpStatusCode.BadRequest)).GetString());

        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
        // After a is deleted, only b is left in the payroll Basis table.
        JobRows.Payroll(payroll, a, (b, names[1]));
    }

    /// <summary>
    /// A contract type with a fixed name, stored directly. Its generated code is returned.
    /// </summary>
    static byte Contract() => JobRows.Saved(new Contract { Name = "K", Arabic_Name = "K", Audit = new() }).ContractCode;

    /// <summary>An employee on a contract that runs through 2024.</summary>
    static Employee Contracted() => JobRows.Employee(p => { p.ContractCode = Contract(); p.ContractDate = new(2024, 1, 1); p.ContractExpireDate = new(2024, 12, 31); });

    /// <summary>
    /// The new contract runs from January 1 of the year, for the given months, ending one day
    /// early. For 2025 and 12 months that is 2025-12-31. For 2028 and 0 months it is 2028-01-01
    /// minus a day, which is 2027-12-31, before the start.
    /// </summary>
    static object Renewal(Employee employee, byte contract, int year, int months = 12) =>
        new { employeeCode = employee.EmployeeCode, contractCodeNew = contract, contractDateNew = new DateTime(year, 1, 1), contractExpireDateNew = new DateTime(year, 1, 1).AddMonths(months).AddDays(-1) };

    /// <summary>A user linked to the employee in the host's SecurityUserEmployee rows.</summary>
    static int Viewer(Employee employee)
    {
        var user = JobRows.User().SecurityUserCode;
        // This link row is what lets the user see the employee's renewals in
        // GetContractsRenewalSearch.
        JobRows.Saved(new SecurityUserEmployee { SecurityUserCode = user, EmployeeCode = employee.EmployeeCode });
        return user;
    }

    [Fact]
    public async Task ContractsRenewals()
    {
        var employee = Contracted();
        byte second = Contract(), third = Contract();
        // Reads the renewal code from a save reply.
        int Post(JsonElement p) => p.Int("contractsRenewalCode");
        // The order matters: b is saved after a, so b's old side is the contract that a made
        // current.
        int a = Post(await Api.Post("api/ContractsRenewal", Renewal(employee, second, 2025))), b = Post(await Api.Post("api/ContractsRenewal", Renewal(employee, third, 2026)));
        var url = $"api/ContractsRenewal/{b}";

        // Each renewal takes the employee's current contract as its old side and becomes the current one.
        var got = await Api.Get(url);
        // b's old side is a's new contract (second, from 2025-01-01), and b's serial follows a's
        // by one. [..10] keeps only the date part of the timestamp.
        Assert.Equal((second, "2025-01-01", (await Api.Get($"api/ContractsRenewal/{a}")).Int("serial") + 1),
            (got.GetProperty("contractCodeOld").GetByte(), got.Str("contractDateOld")[..10], got.Int("serial")));
        var current = await Api.Get($"api/Employee/{employee.EmployeeCode}");
        // After both renewals, the employee's current contract is b's: third, ending 2026-12-31.
        Assert.Equal((third, "2026-12-31"), (current.GetProperty("contractCode").GetByte(), current.Str("contractExpireDate")[..10]));
        var listed = await Api.Get("api/ContractsRenewal");
        Listed(listed, "contractsRenewalCode", a, b);
        // The list shows the employee, the contracts and the dates as the searches do.
        var row = listed.EnumerateArray().Single(p => p.Int("contractsRenewalCode") == b);
        // The list's hiring date is 2020-01-01 for this seeded employee, and the new contract
        // appears as " K", formatted as the list returns it.
        Assert.Equal(($"{employee.EmployeeCode}-{employee.Name}", "2020-01-01", "2026-01-01", " K"),
            (row.Str("employeeCode"), row.Str("hiringDate"), row.Str("contractDateNew"), row.Str("contractCodeNew")));
        Assert.Equal([a, b], JobRows.Codes(await Api.Get($"api/ContractsRenewal/GetContractsRenewalByEmployeeCode?employeeCode={employee.EmployeeCode}"), "contractsRenewalCode").Order());

        // The fetched renewal is sent back unchanged except for the expiry, so the Put carries
        // every other field exactly as read.
        var edit = JsonNode.Parse(got.GetRawText());
        edit["contractExpireDateNew"] = "2027-06-30T00:00:00";
        await Api.Put(url, edit);
        // Editing the latest renewal's expiry also changes the employee's current contract expiry.
        Assert.Equal("2027-06-30", (await Api.Get($"api/Employee/{employee.EmployeeCode}")).Str("contractExpireDate")[..10]);
        // The search shows the employees linked to the acting user, and none to a user without links.
        var found = await JobRows.As(Viewer(employee), () => Api.Post("api/ContractsRenewal/GetContractsRenewalSearch", Api.QuickSearch(employee.Name)));
        Assert.Equal([a, b], JobRows.Codes(found, "contractsRenewalCode").Order());
        // The default acting user has no link rows, so the same search finds nothing.
        Assert.Empty(JobRows.Codes(await Api.Post("api/ContractsRenewal/GetContractsRenewalSearch", Api.QuickSearch(employee.Name)), "contractsRenewalCode"));

        // The new contract must end after it starts, and start after the current one ends.
        Assert.Equal(ValidatorRes.NewContractExpiryAfterStartMsg, (await Api.Post("api/ContractsRenewal", Renewal(employee, second, 2028, 0), HttpStatusCode.BadRequest)).GetString());
        // The previous case fails on its dates alone. This one starts on 2027-01-01, while the
        // current contract, after the edit above, runs until 2027-06-30.
        Assert.Equal(ValidatorRes.NewContractStartAfterOldExpiryMsg, (await Api.Post("api/ContractsRenewal", Renewal(employee, second, 2027), HttpStatusCode.BadRequest)).GetString());
        // b is the employee's latest renewal here, and its delete succeeds.
        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
    }

    [Fact]
    public async Task ContractsRenewalDocumentation()
    {
        var employee = Contracted();
        // A single renewal, so each documentation state should hold either exactly this code or
        // nothing.
        var code = (await Api.Post("api/ContractsRenewal", Renewal(employee, Contract(), 2025))).Int("contractsRenewalCode");
        // Search by documentation state: undocumented (0) and documented (1).
        var viewer = Viewer(employee);
        // The search runs as the linked viewer, narrowed to the employee and to one documentation
        // state.
        async Task<int[]> Search(int done) => JobRows.Codes(await JobRows.As(viewer, () => Api.Post("api/ContractsRenewal/GetContractsRenewalSearch", new { shrEmployeeCode = employee.EmployeeCode, srchGetDocumentationDone = done })), "contractsRenewalCode");
        async Task<int[][]> Documented() => [await Search(0), await Search(1)];
        // Before the save, the renewal is found only as undocumented (0).
        Assert.Equal([[code], []], await Documented());

        // The endpoint takes an array of renewal codes. It is called here by a fresh user with no
        // employee links.
        await JobRows.As(JobRows.Next(), () => Api.Post("api/ContractsRenewal/SaveDocumentationDone", new[] { code }));
        var got = await Api.Get($"api/ContractsRenewal/{code}");
        // The save sets documentationDone and stamps renewalDate with the current day, so the
        // check compares against DateTime.Today.
        Assert.Equal((true, DateTime.Today), (got.GetProperty("documentationDone").GetBoolean(), got.GetProperty("renewalDate").GetDateTime().Date));
        Assert.Equal([[], [code]], await Documented());
    }

    [Fact]
    public async Task ChangeDepartmentStatus()
    {
        // Three distinct places, for the employee's path from → middle → to.
        string from = JobRows.Place(), middle = JobRows.Place(), to = JobRows.Place();
        var location = JobRows.Location();
        int band = JobRows.Band(), extra = JobRows.Band();
        var user = JobRows.User();
        // Assigned inside the JobRows.As lambda. Every later step reads it after the await
        // completes.
        int code = 0;
        var name = Api.Unique("P");
        // Created by this user, so that user's name is the one stamped in RecordAddBy on the
        // promotion rows later.
        await JobRows.As(user.SecurityUserCode, async () => code = (await Api.Post("api/Employee",
            EmployeeBody(name, from, location, Insurance(p => { }), null, 0, Line(band, 1000), Line(extra, 500)))).Int("employeeCode"));
        // The form for a new change starts from the employee's place and salary lines, with their names.
        async Task<JsonElement> NewForm() => await Api.Get($"api/ChangeDepartmentStatus/GetChangeDepartmentStatusForNew?employeeCode={code}");
        var form = await NewForm();
        // oldSalary is 1000 + 500. The test expects each place's name to read "Hall " plus its
        // code.
        Assert.Equal((from, 1500, name, "Hall " + from), (form.Str("oldSection"), form.Num("oldSalary"), form.Str("employeeName"), form.Str("oldSectionName")));

        // A department change has systemType 1. Each body snapshots both bands: band goes from
        // amount to newAmount, and extra stays at 500. promotionCode is null for a new change. The
        // date is June 1 of the year, and reason defaults to 1.
        object Body(string section, double amount, double newAmount, string comment = null, int? promotionCode = null, byte? reason = 1, int year = 2025) => new
        {
            promotionCode, employeeCode = code, systemType = 1, promotionReasonCode = reason, promotionDate = new DateTime(year, 6, 1), comment, newLocation = location, newSection = section, newPosition = section,
            salaryDetailOlds = new[] { new { employeeCode = code, bandCode = band, amount, newAmount }, new { employeeCode = code, bandCode = extra, amount = 500.0, newAmount = 500.0 } }
        };
        const string employee = "SELECT SectionCode, TotalSalary FROM Employees WHERE EmployeeCode = @Key";
        // Selects the employee's largest line amount, which here is always the band line.
        const string amount = "SELECT Amount FROM Salary_Details WHERE EmployeeCode = @Key ORDER BY Amount DESC LIMIT 1";
        const string promotions = "SELECT NewSection, Comment, RecordAddBy FROM Promotions WHERE EmployeeCode = @Key ORDER BY Serial";
        // Assigned inside the JobRows.As lambda and read after it completes.
        int first = 0, second = 0;
        await JobRows.As(user.SecurityUserCode, async () =>
        {
            first = (await Api.Post("api/ChangeDepartmentStatus", Body(middle, 1000, 1200))).Int("promotionCode");
            // The first change is in payroll right away, with no comment and the creating user's
            // name.
            JobRows.Payroll(promotions, code, (middle, (string)null, user.UserName));
            // The second change starts from middle, where the first one left the employee, with
            // the band going from 1200 to 1300.
            second = (await Api.Post("api/ChangeDepartmentStatus", Body(to, 1200, 1300))).Int("promotionCode");
        });
        var url = $"api/ChangeDepartmentStatus/{second}";
        var got = await Api.Get(url);
        // newSalary is 1300 + 500 = 1800, and increasesAmount is 1300 − 1200 = 100.
        Assert.Equal((middle, to, 1800, 100), (got.Str("oldSection"), got.Str("newSection"), got.Num("newSalary"), got.Num("increasesAmount")));
        Assert.Equal((name, "Hall " + middle, "Hall " + to), (got.Str("employeeName"), got.Str("oldSectionName"), got.Str("newSectionName")));
        var byCode = await Api.Get($"api/ChangeDepartmentStatus/GetChangeDepartmentStatus?promotionCode={second}");
        Assert.Equal((second, name), (byCode.Int("promotionCode"), byCode.Str("employeeName")));
        Listed(await Api.Get("api/ChangeDepartmentStatus"), "promotionCode", first, second);
        // Finds both changes by system type 1 and employee code.
        var found = await Api.Post("api/ChangeDepartmentStatus/GetChangeDepartmentStatusSearch", new { srchSystemType = 1, srchEmployeeCode = code });
        Assert.Equal([first, second], JobRows.Codes(found, "promotionCode").Order());
        Assert.Equal([first, second], JobRows.Codes(await Api.Post("api/ChangeDepartmentStatus/GetChangeDepartmentStatusSearch", Api.QuickSearch(name)), "promotionCode").Order());
        // The branch's salary lines take the new amounts, so the next form starts from them.
        Assert.Equal(1800, (await NewForm()).Num("oldSalary"));
        // The open check looks for open promotions (system type 0), not department changes.
        Assert.False((await Api.Get($"api/ChangeDepartmentStatus/CheckExistingOpenPromotion?employeeCode={code}")).GetBoolean());

        // The employee moves in HR and payroll; payroll also takes the new band amounts and the
        // promotion rows, stamped with the creator's name.
        Assert.Equal(to, (await Api.Get($"api/Employee/{code}")).Str("sectionCode"));
        // After both changes, the payroll employee is in section to, with a total of 1800.
        JobRows.Payroll(employee, code, (to, 1800.0));
        // The largest payroll line is the band at its latest new amount, 1300.
        JobRows.Payroll(amount, code, 1300.0);
        JobRows.Payroll(promotions, code, (middle, (string)null, user.UserName), (to, null, user.UserName));

        // Adding the second closed the first; the open one can be edited.
        Assert.Equal(CommonRes.DataNotEditable, (await Api.Put($"api/ChangeDepartmentStatus/{first}", Body(middle, 1000, 1200, "x", first), HttpStatusCode.BadRequest)).GetString());
        // The change that is still open accepts an edit that adds a comment.
        await Api.Put(url, Body(to, 1200, 1300, "edited", second));
        Assert.Equal("edited", (await Api.Get(url)).Str("comment"));
        // The edit replaces the change's band snapshot instead of adding a second one.
        using (var db = JobRows.Db())
            Assert.Equal(2, db.SalaryDetailsOld.Count(p => p.PromotionCode == second));
        // The edit's comment reaches only the second change's payroll row.
        JobRows.Payroll(promotions, code, (middle, (string)null, user.UserName), (to, "edited", user.UserName));
        // The amounts don't matter here. A null reason alone is rejected.
        Assert.Equal(ValidatorRes.PromotionReasonCodeRequired, (await Api.Post("api/ChangeDepartmentStatus", Body(to, 1, 1, reason: null), HttpStatusCode.BadRequest)).GetString());
        // A 2024 date falls before the last closing. The message template has a placeholder, so
        // only the text before "{" is compared.
        Assert.StartsWith(ValidatorRes.PromotionDateMustBeAfterLastClosingDate.Split('{')[0], (await Api.Post("api/ChangeDepartmentStatus", Body(to, 1, 1, year: 2024), HttpStatusCode.BadRequest)).GetString());

        // Deleting the change puts the employee and the band back, also when a band was added since.
        JobRows.Saved(new SalaryDetail { EmployeeCode = code, BandCode = JobRows.Band(), Amount = 0 });
        // A band line with amount 0 was added just before this delete, to show the restore copes
        // with a band the change never held.
        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
        Assert.Equal(middle, (await Api.Get($"api/Employee/{code}")).Str("sectionCode"));
        // The salary is back to 1200 + 500 + 0 = 1700.
        Assert.Equal(1700, (await NewForm()).Num("oldSalary"));
        JobRows.Payroll(employee, code, (middle, 1700.0));
        // The band line is back to 1200, its value before the second change.
        JobRows.Payroll(amount, code, 1200.0);
        // Only the first change's promotion row is left in payroll.
        JobRows.Payroll(promotions, code, (middle, (string)null, user.UserName));
    }

    /// <summary>
    /// Reads one string property from every row of a JSON array.
    /// </summary>
    static string[] Column(JsonElement rows, string name) => rows.EnumerateArray().Select(p => p.Str(name)).ToArray();

    [Fact]
    public async Task HRCommonFixedLists()
    {
        // The lists are served by the HR common service itself, not by one of its subclasses.
        Assert.IsType<HRCommonAppService>(TestApp.Service<IHRCommonAppService>());
        // The Grade and EducationType names are unique, so finding them in the lists shows the
        // lists are read from the stored rows.
        var grade = JobRows.Saved(new Grade { Name = Api.Unique("G"), Arabic_Name = "G", Audit = new() }).Name;
        var education = JobRows.Saved(new EducationType { Name = Api.Unique("T"), Arabic_Name = "T" }).Name;
        Assert.Contains(grade, Column(await Api.Get("api/HRCommon/GetMainGrade"), "name"));
        Assert.Contains(education, Column(await Api.Get("api/HRCommon/GetEducationTypeList"), "name"));
        // The codes the screens store and other jobs read, such as renewal documentation 0/1, the
        // basis insurable letters and the effect signs.
        foreach (var (list, codes) in new[] { ("GetGender", "1 0"), ("GetRepeatVacationType", "1 2"), ("GetCalcVacationYearlyFrom", "1 2"), ("GetCalculateAccord", "1 2"),
            ("GetPostingBalance", "1 2"), ("GetCalculateWay", "1 2"), ("GetInsuranceLocal", "1 2"), ("GetAbate", "1 0"), ("GetVoluntary", "1 0"), ("GetSalaryPaymentMethod", "1 2 3"),
            ("GetDocumentationDone", "0 1"), ("GetEffect", "-1 1"), ("GetInsurable", "B V N"), ("GetMainSalares", "1 2 3"), ("GetBankFileType", "1") })
            Assert.Equal(codes.Split(' '), Column(await Api.Get("api/HRCommon/" + list), "code"));
    }

    [Fact]
    public async Task HRCommonPayrollModelLists()
    {
        // Every payroll lookup row is saved under the same unique name, so one Contains check per
        // list is enough.
        var name = Api.Unique("M");
        JobRows.Saved(new Account { AccountCode = name, Name = name, Arabic_Name = name, Audit = new() });
        JobRows.Saved(new CalculateType { Name = name, Arabic_Name = name, Audit = new() });
        JobRows.Saved(new SpecialRegister { Name = name, Arabic_Name = name, Audit = new() });
        JobRows.Saved(new SystemPayment { Name = name, Arabic_Name = name, Audit = new() });
        JobRows.Saved(new TaxSheetBand { Name = name, Arabic_Name = name, Audit = new() });
        JobRows.Saved(new TaxTotal2023 { TaxTotal2023Code = name, Name = name, Arabic_Name = name, Audit = new() });
        // The cost center exists only as the employee's CostCenter value, yet GetCostCenterList is
        // expected to include it.
        JobRows.Employee(p => p.CostCenter = name);
        foreach (var list in new[] { "GetAccountList", "GetCalculateTypeList", "GetSpecialRegisterList", "GetSystemPaymentList", "GetTaxSheetBandList", "GetTaxTotal2023List", "GetCostCenterList" })
            Assert.Contains(name, Column(await Api.Get("api/HRCommon/" + list), "name"));
    }

    [Fact]
    public async Task HRCommonClosingPeriods()
    {
        // The expected period is the highest month within the highest year in Closings.
        using var db = JobRows.Db();
        int year = db.Closings.Max(p => p.Pyear), month = db.Closings.Where(p => p.Pyear == year).Max(p => p.Period);
        (int, int) Period(JsonElement p) => (p.Int("year"), p.Int("month"));
        Assert.Equal((year, month), Period(await Api.Get("api/HRCommon/GetClosingMonthAndYear")));
        // The next period wraps after December: year 2024 with month 12 gives (2025, 1), and any
        // other month just adds one.
        Assert.Equal(month == 12 ? (year + 1, 1) : (year, month + 1), Period(await Api.Get("api/HRCommon/GetNextClosingMonthAndYear")));
    }

    [Fact]
    public async Task HRCommonDocumentExpiry()
    {
        // Stores a document type with the given expiry duration in months, or none, and returns
        // its code.
        int Type(int? months) => JobRows.Saved(new DocumentsTypes { Name = "D", Arabic_Name = "D", ExpirationDuration = months, Audit = new() }).DocumentsTypesCode;
        string Url(int docCode) => $"api/HRCommon/GetExpirationDurationDocument?docCode={docCode}&issueDate=2025-01-31";
        // An issue date of 2025-01-31 plus 6 months gives 2025-07-31.
        Assert.Equal(new DateTime(2025, 7, 31), (await Api.Get(Url(Type(6)))).GetDateTime());
        // A type with no duration gives no date.
        await Api.Get(Url(Type(null)), HttpStatusCode.NoContent);
        // A code that matches no document type answers 400 with the NotFound message.
        Assert.Equal(Api.NotFound, (await Api.Get(Url(JobRows.Next()), HttpStatusCode.BadRequest)).GetString());
    }

    [Fact]
    public async Task HRCommonSectionPositions()
    {
        // Two fresh places: one used as the section, the other as the position held within it.
        string section = JobRows.Place(), held = JobRows.Place();
        JobRows.Employee(p => { p.SectionCode = section; p.PositionCode = held; });
        // The only employee in this new section holds the position held, so that is the only
        // position returned.
        Assert.Equal([held], Column(await Api.Get($"api/HRCommon/GetAllPositionsBySectionCode/{section}"), "positionCode"));
    }
}
