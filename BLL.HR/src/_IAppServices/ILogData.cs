/*
 * Gives every app service a settable LogData that callers can read or assign.
 */
using DAL.HR;

namespace BLL.HR._IAppServices;

public interface ILogData
{
    LogData LogData { get; set; }
}
