/*
 * Shared HR lookups: fixed code lists (with both names), lists read through the unit of work,
 * the closing periods and the users' mobile tokens. It is also the base of the services that need
 * the last closing date or an employee's image path.
 */
using AutoMapper;
using BLL.HR._IAppServices;
using DAL.HR;
using Models.HR;
using Models.HR.Personal;
using Models.HR.Resource;
using DALTATO.Exceptions;
using SharedKernel.Global.Helper;

namespace BLL.HR.AppServices;

/// <summary>
/// Holds no state besides the unit of work and the mapper. Derived services reach the closing date
/// and the image path through the two protected members; the rest are public lookups.
/// </summary>
public class HRCommonAppService : IHRCommonAppService
{
    private readonly IMapper _mapper;
    private readonly IUnitOfWork _unitOfWork;

    public HRCommonAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    /// <summary>
    /// Each tuple becomes one LookupDto in argument order, and Code is the ToString of whatever
    /// value was passed, so the int 1 arrives as "1". Because Code is typed object, ints, enum
    /// casts and other values can share one helper.
    /// </summary>
    private static List<LookupDto> Lookup(params (object Code, string Name, string Arabic_Name)[] items)
        => items.Select(p => new LookupDto { Code = p.Code.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    #region Fixed lists

    /// <summary>
    /// The English names come from HRCommonRes rather than being written inline, unlike the other
    /// fixed lists; man is code 1 and woman code 0.
    /// </summary>
    public List<LookupDto> GetGender() => Lookup((1, HRCommonRes.ManLabel, "ذكر"), (0, HRCommonRes.WomanLabel, "أنثى"));

    public List<LookupDto> GetRepeatVacationType() => Lookup((1, "Once in service", "مرة واحدة خلال الخدمة"), (2, "Every year", "كل سنة"));

    public List<LookupDto> GetCalcVacationYearlyFrom() => Lookup((1, "Hiring date", "تاريخ التعيين"), (2, "Start of year", "بداية السنة"));

    public List<LookupDto> GetCalculateAccord() => Lookup((1, "Calendar days", "أيام تقويمية"), (2, "Working days", "أيام عمل"));

    public List<LookupDto> GetPostingBalance() => Lookup((1, "Monthly", "شهري"), (2, "Yearly", "سنوي"));

    public List<LookupDto> GetCalculateWay() => Lookup((1, "Total salary", "إجمالي الراتب"), (2, "Basic salary", "الراتب الأساسي"));

    public List<LookupDto> GetInsuranceLocal() => Lookup((1, "Local", "محلي"), (2, "Foreign", "أجنبي"));

    /// <summary>
    /// 1 is an abated (expired) penalty, as the penalties search reads it.
    /// </summary>
    public List<LookupDto> GetAbate() => Lookup((1, "Abated", "مسقط"), (0, "Not abated", "غير مسقط"));

    public List<LookupDto> GetVoluntary() => Lookup((1, "Voluntary", "اختياري"), (0, "Mandatory", "إجباري"));

    public List<LookupDto> GetEmployeeStatus() => Lookup((1, "Active", "نشط"), (0, "Inactive", "غير نشط"));

    public List<LookupDto> GetSalaryPaymentMethod() => Lookup((1, "Cash", "نقدي"), (2, "Bank transfer", "تحويل بنكي"), (3, "Cheque", "شيك"));

    /// <summary>
    /// 0 is undocumented, as the contract renewal search reads it.
    /// </summary>
    public List<LookupDto> GetDocumentationDone() => Lookup((0, "Not documented", "غير موثق"), (1, "Documented", "موثق"));

    /// <summary>
    /// The enum members are cast to int first, so Code holds their numeric value as text rather
    /// than the member name.
    /// </summary>
    public List<LookupDto> GetEffect() => Lookup(((int)EffectType.Deduction, "Deduction", "استقطاع"), ((int)EffectType.Income, "Income", "استحقاق"));

    /// <summary>
    /// The codes are the letters stored in Basis.Insurable.
    /// </summary>
    public List<LookupDto> GetInsurable() => Lookup((InsurableType.B, "Basic", "أساسي"), (InsurableType.V, "Variable", "متغير"), (InsurableType.N, "Not insurable", "غير خاضع للتأمين"));

    /// <summary>
    /// Like GetEffect, each Code is the numeric value of a MainSalaryType member, turned into a
    /// string by Lookup.
    /// </summary>
    public List<LookupDto> GetMainSalares() => Lookup(((int)MainSalaryType.Basic, "Basic", "أساسي"), ((int)MainSalaryType.SocialIncrease, "Social increase", "علاوة اجتماعية"), ((int)MainSalaryType.OtherAllowance, "Other allowance", "بدلات أخرى"));

    /// <summary>
    /// A one-entry list, still returned as a list so callers bind it like the others.
    /// </summary>
    public List<LookupDto> GetBankFileType() => Lookup(((int)BankFileType.Salary, "Salary", "رواتب"));

    #endregion Fixed lists

    #region Stored lists

    /// <summary>
    /// The Select is written on the queryable before ToList, so only the key and the two names are
    /// projected. The numeric GradeCode is turned to text to fit LookupDto.Code.
    /// </summary>
    public List<LookupDto> GetMainGrade()
        => _unitOfWork.GradeRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.GradeCode.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    /// <summary>
    /// Unlike the neighbouring lists, this loads whole entities and lets AutoMapper shape them.
    /// </summary>
    public IList<EducationTypeListDto> GetEducationTypeList() => _mapper.Map<List<EducationTypeListDto>>(_unitOfWork.EducationTypeRepository.GetAll());

    /// <summary>
    /// AccountCode is assigned without ToString, so it is already text, unlike the numeric keys of
    /// the other stored lists.
    /// </summary>
    public List<LookupDto> GetAccountList()
        => _unitOfWork.AccountRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.AccountCode, Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    public List<LookupDto> GetCalculateTypeList()
        => _unitOfWork.CalculateTypeRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.CalculateTypeCode.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    public List<LookupDto> GetSpecialRegisterList()
        => _unitOfWork.SpecialRegisterRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.SpecialRegisterCode.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    public List<LookupDto> GetSystemPaymentList()
        => _unitOfWork.SystemPaymentRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.SystemPayCode.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    public List<LookupDto> GetTaxSheetBandList()
        => _unitOfWork.TaxSheetBandRepository.GetAllQueryable().Select(p => new LookupDto { Code = p.TaxSheetBandCode.ToString(), Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    /// <summary>
    /// As with accounts, TaxTotal2023Code is assigned as it stands, with no ToString.
    /// </summary>
    public List<LookupDto> GetTaxTotal2023List()
        => _unitOfWork.TaxTotal2023Repository.GetAllQueryable().Select(p => new LookupDto { Code = p.TaxTotal2023Code, Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();

    /// <summary>
    /// The cost centers the employees are charged to; a code is its own name.
    /// </summary>
    public List<LookupDto> GetCostCenterList()
        => _unitOfWork.EmployeeRepo.GetAllQueryable().Where(p => p.CostCenter != null && p.CostCenter != "").Select(p => p.CostCenter).Distinct()
            .Select(p => new LookupDto { Code = p, Name = p, Arabic_Name = p }).ToList();

    /// <summary>
    /// The positions held by the section's employees.
    /// </summary>
    public List<PositionDto> GetAllPositionsBySectionCode(string sectionCode)
    {
        // positionCodes is not run here. It stays an IQueryable that the Contains below folds into
        // the position query, and that query runs once at ToList. Many employees holding the same
        // position do not duplicate it, since each position is only tested for membership. A
        // section with no employees gives an empty list.
        var positionCodes = _unitOfWork.EmployeeRepo.GetAllQueryable().Where(p => p.SectionCode == sectionCode).Select(p => p.PositionCode);
        return _mapper.Map<List<PositionDto>>(_unitOfWork.PositionRepository.GetAllAsQueryable().Where(p => positionCodes.Contains(p.PositionCode)).ToList());
    }

    /// <summary>
    /// Issue date plus the document type's expiration duration in months; null when the type has
    /// no duration.
    /// </summary>
    public DateTime? GetExpirationDurationDocument(int docCode, DateTime issueDate)
    {
        // An unknown document type code throws instead of returning null, so null below only means
        // the type has no duration.
        var documentsType = _unitOfWork.DocumentsTypesRepository.GetById(docCode) ?? throw new CustomException(HRCommonRes.NotExistdata);
        // AddMonths clamps the day, so a 31st plus one month lands on the last day of a shorter
        // month. A duration of 12 gives the same day one year later.
        return documentsType.ExpirationDuration.HasValue ? issueDate.AddMonths(documentsType.ExpirationDuration.Value) : null;
    }

    #endregion Stored lists

    #region Closing and tokens

    public ClosingYearandMonthDto GetClosingMonthAndYear()
    {
        // The year is read first and passed to the month lookup, so the month returned belongs to
        // that closing year.
        var year = _unitOfWork.HRCommonRepo.GetClosingYear();
        return new ClosingYearandMonthDto { Year = year, Month = _unitOfWork.HRCommonRepo.GetCurrentClosingMonth(year) };
    }

    public ClosingYearandMonthDto GetNextClosingMonthAndYear()
    {
        // Same pairing as above, but for the next period, with the month looked up in the next
        // closing year.
        var year = _unitOfWork.HRCommonRepo.GetNextClosingYear();
        return new ClosingYearandMonthDto { Year = year, Month = _unitOfWork.HRCommonRepo.GetNextClosingMonth(year) };
    }

    /// <summary>
    /// Protected, for derived services only; null is passed through as the repository gives it.
    /// </summary>
    protected DateTime? GetLastClosingDate() => _unitOfWork.HRCommonRepo.GetLastClosingDate();

    public List<string> GetUserFcmToken(int userId) => _unitOfWork.HRCommonRepo.GetUserFcmToken(userId);

    public List<string> GetUserFcmTokenByEmployeeCode(int employeeCode) => _unitOfWork.HRCommonRepo.GetUserFcmTokenByEmployeeCode(employeeCode);

    #endregion Closing and tokens

    /// <summary>
    /// The stored image of the employee keyed by imageFolder, or empty when there is none;
    /// serverPath is then the default image for the sex.
    /// </summary>
    protected string GetImagePathUser(string imageFolder, bool? sex, out string serverPath)
    {
        // serverPath is set before the file check, so the out value is assigned on both outcomes.
        // Only sex == false picks the female default; null and true both give the male image.
        serverPath = $"{HRCommonFunctions.ImagesUrl}/{(sex == false ? HRCommonFunctions.DefaultFemaleImage : HRCommonFunctions.DefaultMaleImage)}";
        // The file is checked on disk under ImagesFolder, but the returned value is a URL under
        // ImagesUrl. For imageFolder "123", the check is for 123.png and the result is
        // "{ImagesUrl}/123.png"; when that file is missing the result is empty and the caller
        // falls back to serverPath.
        return File.Exists(Path.Combine(HRCommonFunctions.ImagesFolder, imageFolder + ".png")) ? $"{HRCommonFunctions.ImagesUrl}/{imageFolder}.png" : string.Empty;
    }
}
