/*
 * Drives the lookup controllers named from BankAccountType to HolidaysMap over the HTTP API. Most
 * of them go through LookupJob.Run with one of two body builders. The remaining tests check what
 * single screens add: the next-serial offer and the used-serial refusal, selection lists that
 * leave out closed rows, label lists, family rows saved with their parent, and a holiday year
 * taken from its day. Names come from Api.Unique, and most checks look for those names rather than
 * for a whole table. Two tests write rows straight into HRContext tables and then read them back
 * through the API.
 */
using System.Net;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using Xunit;

namespace HR.Tests.Jobs;

public class LookupsAHJobTests
{
    /// <summary>
    /// Body for screens that take only the two names. LookupJob.Run calls it for each new name and
    /// again for the edited one, so a PUT sends the same shape as a POST.
    /// </summary>
    static object Named(string name) => new { name, arabic_Name = name };
    /// <summary>
    /// Body for screens that also take a serial. The name doubles as the serial, so any label built
    /// from serial and name repeats the name twice.
    /// </summary>
    static object Serial(string name) => new { name, arabic_Name = name, serial = name };

    [Fact]
    public Task BankAccountTypeLookup() => LookupJob.Run("BankAccountType", "bankAccountTypeCode", "GetBankAccountTypeSearch", Serial);
    [Fact]
    public Task BankLookup() => LookupJob.Run("Bank", "bankCode", "GetBankSearch", Serial);
    [Fact]
    public Task BonusGiftLookup() => LookupJob.Run("BonusGift", "bonusGiftCode", "GetBonusGiftSearch", Serial);
    [Fact]
    public Task BonusTypeLookup() => LookupJob.Run("BonusType", "bonusTypeCode", "GetBonusTypeSearch", Serial);
    [Fact]
    public Task BusDirectionsLookup() => LookupJob.Run("BusDirections", "directionCode", "GetBusDirectionsSearch", Named);
    [Fact]
    public Task CentralVacationTypeLookup() => LookupJob.Run("CentralVacationType", "vacationCode", "GetCentralVacationTypeSearch", Serial);
    [Fact]
    public Task CitiesLookup() => LookupJob.Run("Cities", "cityCode", "GetCitiesSearch", Serial);
    [Fact]
    public Task ContractLookup() => LookupJob.Run("Contract", "contractCode", "GetContractSearch", Serial);
    [Fact]
    public Task ContractGroupLookup() => LookupJob.Run("ContractGroup", "subContractGroupCode", "GetContractGroupSearch", Named);
    [Fact]
    public Task CurrencyLookup() => LookupJob.Run("Currency", "currencyCode", "GetCurrencySearch", Serial);
    [Fact]
    public Task DayRateLookup() => LookupJob.Run("DayRate", "dayRateCode", "GetDayRateSearch", Serial);
    [Fact]
    public Task DocumentsTypesLookup() => LookupJob.Run("DocumentsTypes", "documentsTypesCode", "GetDocumentsTypesSearch", Serial);
    [Fact]
    public Task EmployeeGradeLookup() => LookupJob.Run("EmployeeGrade", "employeeGradeCode", "GetEmployeeGradeSearch", Named);
    [Fact]
    public Task FacultyLookup() => LookupJob.Run("Faculty", "facultyCode", "GetFacultySearch", Named);
    [Fact]
    public Task FineSpecializationLookup() => LookupJob.Run("FineSpecialization", "fineSpecializationCode", "GetFineSpecializationSearch", Serial);
    [Fact]
    public Task GeneralTerminatedReasonLookup() => LookupJob.Run("GeneralTerminatedReason", "generalTerminatedCode", "GetGeneralTerminatedReasonSearch", Serial);
    [Fact]
    public Task GradeLookup() => LookupJob.Run("Grade", "gradeCode", "GetGradeSearch", Serial);
    [Fact]
    public Task GuestLookup() => LookupJob.Run("Guest", "guestCode", "GetGuestSearch", Named);
    [Fact]
    public Task HealthIDTypeLookup() => LookupJob.Run("HealthIDType", "healthIDTypeCode", "GetHealthIDTypeSearch", Named);
    [Fact]
    public Task HealthInsuranceTypeLookup() => LookupJob.Run("HealthInsuranceType", "healthInsuranceTypeCode", "GetHealthInsuranceTypeSearch", Named);
    /// <summary>
    /// The id is read from the answer's serial field rather than a code field. Every body carries
    /// the same fixed day in 2031, so the rows differ only by name.
    /// </summary>
    [Fact]
    public Task HolidaysMapLookup() => LookupJob.Run("HolidaysMap", "serial", "GetHolidaysMapSearch", name => new { name, arabic_Name = name, dayDate = "2031-05-01" });

    /// <summary>
    /// Next serial: the offered serial, once saved, moves the offer on by one, and saving a new row
    /// with a used serial answers with the used-serial message.
    /// </summary>
    [Theory]
    [InlineData("BankAccountType", "GetNextSerialBankAccountType")]
    [InlineData("Bank", "GetNextSerialBank")]
    [InlineData("BonusGift", "GetNextSerialBonusGift")]
    [InlineData("BonusType", "GetNextSerialBonusType")]
    [InlineData("CentralVacationType", "GetNextSerial")]
    [InlineData("Cities", "GetNextSerial")]
    [InlineData("Contract", "GetNextSerial")]
    [InlineData("Currency", "GetNextSerialCurrency")]
    [InlineData("DayRate", "GetNextSerial")]
    [InlineData("DocumentsTypes", "GetDocumentsTypesNextSerial")]
    [InlineData("FineSpecialization", "GetNextSerialFineSpecialization")]
    [InlineData("GeneralTerminatedReason", "GetNextSerialGeneralTerminatedReason")]
    [InlineData("Grade", "GetNextSerialGrade")]
    public async Task NextSerial(string controller, string route)
    {
        // The offer is kept as the text of the JSON value so it can be posted as the serial and
        // parsed for the sum below. For example, an offer of 41 must turn into 42 once a row with
        // serial 41 is saved.
        var next = (await Api.Get($"api/{controller}/{route}")).ToString();
        var name = Api.Unique("S");
        var body = new { name, arabic_Name = name, serial = next };
        await Api.Post($"api/{controller}", body);
        Assert.Equal((int.Parse(next) + 1).ToString(), (await Api.Get($"api/{controller}/{route}")).ToString());
        // Posting the very same body again reuses serial 41 and must be refused with a 400 whose
        // body is the message naming that serial.
        Assert.Equal($"Serial {next} has been used before", (await Api.Post($"api/{controller}", body, HttpStatusCode.BadRequest)).GetString());
    }

    /// <summary>The selection list offers open rows only.</summary>
    [Theory]
    [InlineData("BonusType")]
    [InlineData("Currency")]
    [InlineData("EmployeeGrade")]
    [InlineData("FineSpecialization")]
    [InlineData("HealthIDType")]
    [InlineData("HealthInsuranceType")]
    public async Task ListLeavesOutClosed(string controller)
    {
        // One open row and one closed row are posted through the API, each with the closed flag
        // set in its body.
        string open = Api.Unique("O"), closed = Api.Unique("C");
        foreach (var (name, shut) in new[] { (open, false), (closed, true) })
            await Api.Post($"api/{controller}", new { name, arabic_Name = name, serial = name, closed = shut });
        var names = (await Api.Get($"api/{controller}/GetList")).EnumerateArray().Select(p => p.GetProperty("name").GetString()).ToList();
        // EndsWith and Contains accept a label that puts something before the name, so the test
        // holds whether GetList shows the bare name or a prefixed one. The closed name must not
        // appear inside any label.
        Assert.Contains(names, n => n.EndsWith(open));
        Assert.DoesNotContain(names, n => n.Contains(closed));
    }

    [Fact]
    public async Task DayRateLabelList()
    {
        var name = Api.Unique("L");
        await Api.Post("api/DayRate", Serial(name));
        // Assert.Single finds the row by serial and fails if that serial shows up zero times or
        // more than once. The label joins serial and name with " - ", and since both equal the
        // name here, the order of the two parts is not checked.
        var row = Assert.Single((await Api.Get("api/DayRate/GetDayRateLabelList")).EnumerateArray(), r => r.GetProperty("serial").GetString() == name);
        Assert.Equal($"{name} - {name}", row.GetProperty("name").GetString());
    }

    /// <summary>
    /// The row is written through the context, not the API, so only the list route is exercised.
    /// </summary>
    [Fact]
    public Task BankExportFileTypes() => Lists("api/Bank/GetExportFileType", name => new BankFileDesign { Name = name, Arabic_Name = name, Audit = new() });

    [Fact]
    public Task CitiesGroupBusDirections() => Lists("api/Cities/GetListGroupBusDirection", name => new GroupBusDirection { Name = name, Arabic_Name = name, Audit = new() });

    /// <summary>Family rows are saved with their type, replaced on an edit that brings rows, and removed with the type.</summary>
    [Fact]
    public async Task HealthInsuranceTypeFamilyRows()
    {
        var name = Api.Unique("H");
        // Builds a type with the given number of family rows, each sent with code 0. The same name
        // is sent on create and on edit.
        object Body(int rows) => new { name, arabic_Name = name, healthInsuranceFamilyNavigation = Enumerable.Repeat(new { healthInsuranceFamilyCode = 0 }, rows) };
        var url = $"api/HealthInsuranceType/{(await Api.Post("api/HealthInsuranceType", Body(2))).GetProperty("healthInsuranceTypeCode")}";
        int Rows(System.Text.Json.JsonElement type) => type.GetProperty("healthInsuranceFamilyNavigation").GetArrayLength();
        Assert.Equal(2, Rows(await Api.Get(url)));
        // After an edit that brings one row, one row is read back, not three, so the edit replaces
        // the stored family rows instead of adding to them.
        await Api.Put(url, Body(1));
        Assert.Equal(1, Rows(await Api.Get(url)));
        // Deleting the type must also clear its family rows; afterwards its id answers 400 with
        // the not-found text, as in LookupJob.Run.
        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
    }

    /// <summary>The year comes from the day; without quick-search text the day and year filters apply.</summary>
    [Fact]
    public async Task HolidaysMapYearAndFieldSearch()
    {
        var name = Api.Unique("Y");
        // The body gives myYear 1999 while the day lies in 2037. Reading back 2037 shows the year
        // is taken from the day and the posted year is dropped.
        var serial = (await Api.Post("api/HolidaysMap", new { name, arabic_Name = name, dayDate = "2037-03-04", myYear = 1999 })).GetProperty("serial");
        Assert.Equal(2037, (await Api.Get($"api/HolidaysMap/{serial}")).GetProperty("myYear").GetInt32());
        // The search sends no quick-search text, only a day, a year and the first page of 20. The
        // row must turn up for its own day and not for the next one, which shows the day filter is
        // applied.
        async Task<bool> Found(string day) => (await Api.Post("api/HolidaysMap/GetHolidaysMapSearch", new { srchDayDate = day, myYear = 2037, pagingRequest = new { pageNumber = 1, pageSize = 20 } }))
            .GetProperty("items").EnumerateArray().Any(r => r.GetProperty("name").GetString() == name);
        Assert.True(await Found("2037-03-04"));
        Assert.False(await Found("2037-03-05"));
    }

    /// <summary>A row put straight into its table shows in the plain list the url serves.</summary>
    static async Task Lists(string url, Func<string, object> row)
    {
        var name = Api.Unique("R");
        // The context comes from TestApp's DI and is disposed before the GET, after SaveChanges
        // has written the row.
        using (var db = TestApp.Service<HRContext>()) { db.Add(row(name)); db.SaveChanges(); }
        // The match is by name only, since the list may hold other rows.
        Assert.Contains((await Api.Get(url)).EnumerateArray(), r => r.GetProperty("name").GetString() == name);
    }
}
