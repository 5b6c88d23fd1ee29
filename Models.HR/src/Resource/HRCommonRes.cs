/*
 * Static English text for HR messages and labels. Each member is a read-only property returning a
 * fixed string, except NotExistdata, which forwards the shared common resource.
 */
namespace Models.HR.Resource;

/// <summary>
/// Common HR messages and labels.
/// </summary>
public static class HRCommonRes
{
    public static string NotExistdata => SharedKernel.Global.Resource.CommonRes.NotExistdata;
    /// <summary>
    /// Holds a {0} placeholder that callers must format: string.Format with "A12" gives "Serial A12
    /// has been used before".
    /// </summary>
    public static string SerialEnteredUsedBeforeLabel => "Serial {0} has been used before";
    public static string ManLabel => "Male";
    public static string WomanLabel => "Female";
    public static string EmployeeCriminalInvestigationAlreadyExistsMsg => "A criminal investigation record already exists for this employee";
    public static string EmployeeCriminalInvestigationCanNotChangeEmployeeMsg => "The employee of a criminal investigation record cannot be changed";
    public static string MsgChatNotValidToThisEmployee => "You are not allowed to chat with this employee";
    public static string MsgChatRoomNotExist => "Chat room does not exist";
    public static string MsgChatUserNotPartnerInChatRoom => "The user is not a partner in this chat room";
    public static string MsgChatUserNotRelatedToEmployee => "The user is not linked to an employee";
}
