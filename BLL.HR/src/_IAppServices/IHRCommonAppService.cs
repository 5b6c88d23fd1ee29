/*
 * Declares shared HR lookup queries. Most members return LookupDto lists, and the rest return the
 * education type list, the current and next closing month and year, a document expiry date,
 * positions for a section, and the token strings for a user or an employee.
 */
using System.Collections.Generic;
using Models.HR;
using System;

namespace BLL.HR._IAppServices
{
    public interface IHRCommonAppService
    {
        /// <summary>
        /// Getting the main grade
        /// </summary>
        /// <returns>Main grade</returns>
        List<LookupDto> GetMainGrade();
        IList<EducationTypeListDto> GetEducationTypeList();

        List<LookupDto> GetGender();

        List<LookupDto> GetRepeatVacationType();

        List<LookupDto> GetCalcVacationYearlyFrom();

        List<LookupDto> GetCalculateAccord();

        List<LookupDto> GetPostingBalance();

        List<LookupDto> GetCalculateWay();

        List<LookupDto> GetInsuranceLocal();

        ClosingYearandMonthDto GetClosingMonthAndYear();

        List<LookupDto> GetAbate();

        List<LookupDto> GetVoluntary();

        List<LookupDto> GetEmployeeStatus();

        List<LookupDto> GetSalaryPaymentMethod();
        /// <summary>
        /// Takes a document code and an issue date. The nullable return leaves room for no expiry
        /// date.
        /// </summary>
        DateTime? GetExpirationDurationDocument(int docCode, DateTime issueDate);
        List<LookupDto> GetDocumentationDone();
        List<Models.HR.Personal.PositionDto> GetAllPositionsBySectionCode(string sectionCode);

        /// <summary>
        /// Returns the same ClosingYearandMonthDto shape as GetClosingMonthAndYear, for the next
        /// closing period rather than the current one.
        /// </summary>
        ClosingYearandMonthDto GetNextClosingMonthAndYear();

        #region Model Type
        List<LookupDto> GetAccountList();
        List<LookupDto> GetCalculateTypeList();
        List<LookupDto> GetSpecialRegisterList();
        List<LookupDto> GetSystemPaymentList();
        List<LookupDto> GetTaxSheetBandList();
        List<LookupDto> GetTaxTotal2023List();
        #endregion Model Type


        List<LookupDto> GetEffect();

        List<LookupDto> GetInsurable();

        List<LookupDto> GetMainSalares();

        List<LookupDto> GetBankFileType();

        List<LookupDto> GetCostCenterList();
        /// <summary>
        /// These two lookups reach the tokens by user id or by employee code. Each returns a list,
        /// so several tokens can come back for one person.
        /// </summary>
        List<string> GetUserFcmToken(int userId);
        List<string> GetUserFcmTokenByEmployeeCode(int employeeCode);
    }
}
