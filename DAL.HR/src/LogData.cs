namespace DAL.HR
{
    /// <summary>
    /// Who made a request and from where; UnitOfWork.Commit writes it to the audit trail when
    /// IsAuditingDataEnabled is set.
    /// </summary>
    public class LogData
    {
        public string IPAddress { get; set; }
        public int ActionBy { get; set; }
        public int MenuCode { get; set; }
        public string WinUserName { get; set; }
        public bool IsAuditingDataEnabled { get; set; }

        public static LogData CreateLogData(string ipAddress, int actionBy, int menuCode, string winUserName, bool isAuditingDataEnabled)
            => new LogData { IPAddress = ipAddress, ActionBy = actionBy, MenuCode = menuCode, WinUserName = winUserName, IsAuditingDataEnabled = isAuditingDataEnabled };
    }
}
