
/*
 * Shared HR queries. It covers closing years and months (current, next, the last closing date, and
 * whether a request date or a year-month falls in a closed period), a check on which employees a
 * security user may act for, and FCM tokens by user or by employee code.
 */
namespace DAL.HR.IRepositories
{
    public interface IHRCommonRepo
    {
        int GetCurrentClosingMonth(int year);
        int GetClosingYear();
        int GetClosingMonth(int year);
        bool GetCheckRequestClosing(DateTime dateTimeRequest);
        DateTime? GetLastClosingDate(int? year = null);
        bool CheckEmployeePrivilageRequest(int securityUserCode, List<int> emplpyeeCodeLst, string country, int isActive = 1);
        int GetNextClosingYear();
        int GetNextClosingMonth(int year);
        List<string> GetUserFcmToken(int userId);
        List<string> GetUserFcmTokenByEmployeeCode(int receiverEmployeeCode);
        bool CheckClosingPeriod(int year, int month);
    }
}
