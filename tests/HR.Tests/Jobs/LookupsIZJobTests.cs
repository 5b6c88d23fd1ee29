/*
 * Runs the lookup screens from InstallmentType to WorkQuitTypes through LookupJob.Run. It then
 * checks what some screens add: the next-serial offer, with the used-serial refusal only where the
 * screen applies it, and a rule against mixing pool and exemption percentages on insurance types.
 * It also checks penalty and tax sheet lists that leave out closed rows and label rows by serial
 * and name. ResignationReason needs a general terminated reason saved first, straight into its
 * table, and its list is then read back for that reason's name. Bodies reuse the name as the
 * serial, so expected labels repeat the name on both sides of their separator.
 */
using System.Net;
using DAL.HR.Entities;
using Xunit;

namespace HR.Tests.Jobs;

public class LookupsIZJobTests
{
    /// <summary>
    /// The same body builders as the A to H lookup tests: names only, or names plus a serial equal
    /// to the name.
    /// </summary>
    static object Named(string name) => new { name, arabic_Name = name };
    static object Serial(string name) => new { name, arabic_Name = name, serial = name };

    [Fact]
    public Task InstallmentTypeLookup() => LookupJob.Run("InstallmentType", "installmentTypeCode", "GetInstallmentTypeSearch", Serial);
    [Fact]
    public Task InsuranceTypeLookup() => LookupJob.Run("InsuranceType", "insuranceCode", "GetInsuranceTypeSearch", Serial);
    [Fact]
    public Task InsurerTypesLookup() => LookupJob.Run("InsurerTypes", "insurerCode", "GetInsurerTypesSearch", Named);
    [Fact]
    public Task InvestigationRelatedTypeLookup() => LookupJob.Run("InvestigationRelatedType", "investigationRelatedCode", "GetInvestigationRelatedTypeSearch", Named);
    [Fact]
    public Task KeepingTypeLookup() => LookupJob.Run("KeepingType", "keepingTypeCode", "GetKeepingTypeSearch", Serial);
    [Fact]
    public Task LanguageLookup() => LookupJob.Run("Language", "languageCode", "GetLanguageSearch", Serial);
    [Fact]
    public Task MaritalStatusLookup() => LookupJob.Run("MaritalStatus", "maritalCode", "GetMaritalStatusSearch", Serial);
    [Fact]
    public Task MedicalTypeLookup() => LookupJob.Run("MedicalType", "medicalTypeCode", "GetMedicalTypeSearch", Named);
    [Fact]
    public Task MilitaryLookup() => LookupJob.Run("Military", "militaryCode", "GetMilitarySearch", Serial);
    [Fact]
    public async Task NationalityLookup()
    {
        // The item read by id carries its serial, so saving it back keeps the serial.
        var got = await LookupJob.Run("Nationality", "nationalityCode", "GetNationalitySearch", Serial);
        // got is the item after the edit. Serial put the edited name in both fields on the PUT, so
        // the two fields match only if the serial was stored along with the name.
        Assert.Equal(got.Str("name"), got.Str("serial"));
    }
    [Fact]
    public Task PayrollGroupLookup() => LookupJob.Run("PayrollGroup", "payrollGroupCode", "GetPayrollGroupSearch", Serial);
    /// <summary>
    /// PenaltiesList and the PenaltyCategories row below name their serial field after the screen.
    /// Their bodies set penaltiesListSerial or penaltyCategoriesSerial in place of serial.
    /// </summary>
    [Fact]
    public Task PenaltiesListLookup() => LookupJob.Run("PenaltiesList", "penaltyCode", "GetPenaltiesListSearch", name => new { name, arabic_Name = name, penaltiesListSerial = name });
    [Fact]
    public Task PenaltyCategoriesLookup() => LookupJob.Run("PenaltyCategories", "penaltyCategoryCode", "GetPenaltyCategoriesSearch", name => new { name, arabic_Name = name, penaltyCategoriesSerial = name });
    [Fact]
    public Task PensionLookup() => LookupJob.Run("Pension", "pensionCode", "GetPensionSearch", Serial);
    [Fact]
    public Task PromotionReasonLookup() => LookupJob.Run("PromotionReason", "promotionReasonCode", "GetPromotionReasonSearch", Named);
    [Fact]
    public Task QualificationLookup() => LookupJob.Run("Qualification", "qualificationCode", "GetQualificationSearch", Serial);
    [Fact]
    public Task RelativeTypesLookup() => LookupJob.Run("RelativeTypes", "relativeTypeCode", "GetRelativeTypesSearch", Serial);
    [Fact]
    public Task ReligionLookup() => LookupJob.Run("Religion", "religionCode", "GetReligionsSearch", Named);
    [Fact]
    public async Task ResignationReasonLookup()
    {
        // The general reason is saved straight through the context, and its code is read from the
        // entity after the save. Every resignation reason body then points at that code.
        var general = JobRows.Saved(new GeneralTerminatedReason { Name = Api.Unique("G"), Arabic_Name = "G", Audit = new() });
        // Assert.Contains on a sequence compares whole strings. The later check therefore needs a
        // generalTerminatedReasonName equal to the general name with exactly one leading space.
        await LookupJob.Run("ResignationReason", "resignationCode", "GetResignationReasonSearch", name => new { name, arabic_Name = name, serial = name, generalTerminatedCode = general.GeneralTerminatedCode });
        // The list names each reason's general reason.
        Assert.Contains(" " + general.Name, (await Api.Get("api/ResignationReason")).EnumerateArray().Select(p => p.Str("generalTerminatedReasonName")));
    }
    [Fact]
    public Task RestaurantLookup() => LookupJob.Run("Restaurant", "restaurantCode", "GetRestaurantSearch", Named);
    /// <summary>
    /// Here the code itself goes in the body, set to the name. LookupJob.Run reads it back from the
    /// answer to build the item's URL.
    /// </summary>
    [Fact]
    public Task SocialInsuranceJobLookup() => LookupJob.Run("SocialInsuranceJob", "socialInsuranceJobCode", "GetSocialInsuranceJobSearch", name => new { socialInsuranceJobCode = name, name, arabic_Name = name });
    [Fact]
    public Task SpecializationLookup() => LookupJob.Run("Specialization", "specializationCode", "GetSpecializationSearch", Serial);
    [Fact]
    public Task TaxSheetLookup() => LookupJob.Run("TaxSheet", "taxSheetCode", "GetTaxSheetSearch", Serial);
    [Fact]
    public Task TimeScheduleTypeLookup() => LookupJob.Run("TimeScheduleType", "timeScheduleTypeCode", "GetTimeScheduleTypeSearch", Serial);
    [Fact]
    public Task UniversityLookup() => LookupJob.Run("University", "universityCode", "GetUniversitySearch", Serial);
    [Fact]
    public Task VacationCalculationMethodsLookup() => LookupJob.Run("VacationCalculationMethods", "vacationCalcCode", "GetVacationCalculationMethodsSearch", Serial);
    [Fact]
    public Task VacationCollectTypeLookup() => LookupJob.Run("VacationCollectType", "vacationCollectCode", "GetVacationCollectTypeSearch", Serial);
    [Fact]
    public Task VacationTypeLookup() => LookupJob.Run("VacationType", "vacationCode", "GetVacationTypeSearch", Serial);
    [Fact]
    public Task WorkQuitTypesLookup() => LookupJob.Run("WorkQuitTypes", "workQuitTypeCode", "GetWorkQuitTypesSearch", Serial);

    /// <summary>
    /// Next serial: the offered serial, once saved, moves the offer on by one; where the screen
    /// checks it, saving a new row with a used serial answers with the used-serial message.
    /// </summary>
    [Theory]
    [InlineData("InstallmentType", "GetNextSerialInstallmentType")]
    [InlineData("InsuranceType", "GetNextSerialInsuranceType")]
    [InlineData("KeepingType", "GetNextSerialKeepingType", false)]
    [InlineData("Language", "GetNextSerialLanguage")]
    [InlineData("MaritalStatus", "GetNextSerialMaritalStatus")]
    [InlineData("Military", "GetMilitaryNextSerial")]
    [InlineData("Nationality", "GetNationalityNextSerial")]
    [InlineData("PayrollGroup", "GetNextSerialPayrollGroup")]
    [InlineData("PenaltiesList", "GetPenaltiesListNextSerial", false, "penaltiesListSerial")]
    [InlineData("PenaltyCategories", "GetPenaltyCategoriesNextSerial", false, "penaltyCategoriesSerial")]
    [InlineData("Pension", "GetNextSerialPension")]
    [InlineData("Qualification", "GetNextSerial")]
    [InlineData("RelativeTypes", "GetRelativeTypeNextSerial")]
    [InlineData("ResignationReason", "GetNextSerialResignationReason", false)]
    [InlineData("Specialization", "GetNextSerialSpecialization")]
    [InlineData("TaxSheet", "GetNextSerialTaxSheet")]
    [InlineData("TimeScheduleType", "GetNextSerialTimeScheduleType")]
    [InlineData("University", "GetNextSerialUniversity")]
    [InlineData("VacationCalculationMethods", "GetNextSerialVacationCalculationMethods")]
    [InlineData("VacationCollectType", "GetNextSerial")]
    [InlineData("VacationType", "GetNextSerial")]
    [InlineData("WorkQuitTypes", "GetWorkQuitTypesNextSerial")]
    public async Task NextSerial(string controller, string route, bool unique = true, string serialKey = "serial")
    {
        // Follows the same steps as NextSerial in the A to H tests, but the body is a dictionary
        // so the serial can go under whichever key the screen uses.
        var next = (await Api.Get($"api/{controller}/{route}")).ToString();
        var name = Api.Unique("S");
        var body = new Dictionary<string, object> { ["name"] = name, ["arabic_Name"] = name, [serialKey] = next };
        await Api.Post($"api/{controller}", body);
        // An offer of 7 must turn into 8 once a row with serial 7 is saved, whether or not the
        // screen refuses reuse.
        Assert.Equal((int.Parse(next) + 1).ToString(), (await Api.Get($"api/{controller}/{route}")).ToString());
        // Rows passing false, such as KeepingType and ResignationReason, stop here, so a second
        // save with the same serial is not tried for them.
        if (unique)
            Assert.Equal($"Serial {next} has been used before", (await Api.Post($"api/{controller}", body, HttpStatusCode.BadRequest)).GetString());
    }

    [Fact]
    public async Task InsuranceTypeRefusesPoolWithExemption()
    {
        var name = Api.Unique("P");
        // Both percentages are set to 1.0 in one body. The 400 answer's body is the message text,
        // compared word for word.
        var error = await Api.Post("api/InsuranceType", new { name, arabic_Name = name, serial = name, percentOfPool = 1.0, exemptionPercentage = 1.0 }, HttpStatusCode.BadRequest);
        Assert.Equal("Percent of pool cannot be combined with an exemption percentage or a maximum exemption", error.GetString());
    }

    [Fact]
    public async Task PenaltiesListWithDescription()
    {
        var name = Api.Unique("D");
        // The open penalty carries the first English and Arabic descriptions. The closed one
        // posted next has none.
        await Api.Post("api/PenaltiesList", new { name, arabic_Name = name, penaltiesListSerial = name, closed = false, descriptionEnglish1 = "d1", descriptionArabic1 = "a1" });
        var closed = Api.Unique("C");
        await Api.Post("api/PenaltiesList", new { name = closed, arabic_Name = closed, penaltiesListSerial = closed, closed = true });
        var rows = (await Api.Get("api/PenaltiesList/GetPenaltiesListWithDescription")).EnumerateArray().ToList();
        // The label is serial and name joined by " - ", here the name twice. Assert.Single fails
        // if that label is absent or repeated.
        var row = Assert.Single(rows, r => r.GetProperty("penaltyName").GetString() == $"{name} - {name}");
        // description1 must come back as d1, the text posted in descriptionEnglish1.
        Assert.Equal("d1", row.GetProperty("description1").GetString());
        Assert.DoesNotContain(rows, r => r.GetProperty("penaltyName").GetString().Contains(closed));
    }

    /// <summary>The template list, and the open tax sheets of one template labelled serial-name.</summary>
    [Fact]
    public async Task TaxSheetTemplates()
    {
        // The template codes come back as strings and must be exactly 1, 2 and 3 in that order,
        // since Assert.Equal compares the whole sequence.
        Assert.Equal(["1", "2", "3"], (await Api.Get("api/TaxSheet/GetTaxSheetTemplate")).EnumerateArray().Select(t => t.GetProperty("code").GetString()));
        // Three sheets are made: an open one and a closed one under template 2, and an open one
        // under template 3. Only the first may be listed for template 2.
        var names = new[] { Api.Unique("O"), Api.Unique("C"), Api.Unique("T") };
        await Api.Post("api/TaxSheet", new { name = names[0], arabic_Name = names[0], serial = names[0], closed = false, taxSheetTemplateCode = 2 });
        await Api.Post("api/TaxSheet", new { name = names[1], arabic_Name = names[1], serial = names[1], closed = true, taxSheetTemplateCode = 2 });
        await Api.Post("api/TaxSheet", new { name = names[2], arabic_Name = names[2], serial = names[2], closed = false, taxSheetTemplateCode = 3 });
        // This label joins serial and name with a bare hyphen, unlike the " - " of the penalty
        // list.
        var labels = (await Api.Get("api/TaxSheet/GetTaxSheetTemplateByTemplate?taxSheetTemplateCode=2")).EnumerateArray().Select(s => s.GetProperty("taxSheetName").GetString()).ToList();
        Assert.Contains($"{names[0]}-{names[0]}", labels);
        // One check covers both exclusions: the second sheet by its closed flag and the third by
        // its template.
        Assert.DoesNotContain(labels, l => l.Contains(names[1]) || l.Contains(names[2]));
    }
}
