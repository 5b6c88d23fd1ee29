using DAL.HR;
using Models.HR.BasicData.HumanResource;
using Models.HR.BasicData.Payroll;
using Models.HR.Personal;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.HR._IAppServices.Personal;

public interface IEmployeeAppService : ILogData
{
    int GetNextFileNumber();
    EmployeeGetByIdDto GetById(int id);
    /// <summary>
    /// Paged search overload, while the parameterless GetAll returns a plain list with no paging.
    /// </summary>
    PagingResult<EmployeeGridDto> GetAll(DAL.HR.Model.SearchEmployeeModel search);
    List<EmployeeDto> GetAll();
    List<EmployeeListDto> GetList();
    /// <summary>
    /// The defaults for id (0) and countryCode are compiled into callers, so changing them means
    /// rebuilding every caller.
    /// </summary>
    int Save(EmployeeSaveDto model, int id = 0, string countryCode = "");
    int Remove(int id);

    /// <summary>
    /// لبيانات أعمدة قائمة الرواتب
    /// </summary>
    List<SalaryDetailGridDto> GetSalaryDetails();
    double CalcMonthlyTax(double amount);
    /// <summary>
    /// insuranceCode is a byte, matching the byte keys of IInsuranceTypeAppService.
    /// </summary>
    SocialInsuranceDto CalcMonthlyInsurance(byte insuranceCode, double insurableAmount);
    List<EmployeeListDto> GetEmployeesBySectionAndFilter(byte locationCode, string sectionCode, int userCode,string filter="");

    /// <summary>
    /// Calculate Social Insurance
    /// </summary>
    /// <param name="socialInsuranceDto">موجود لتمرير العمليات التي يمكن حفظ أقل من رقم حراج فيها</param>
    SocialInsuranceDto CalculateSocialInsurance(EmployeeSocialInsuranceCalcDto model,SocialInsuranceDto? socialInsuranceDto=null);
}
