using Models.HR.Personal;

namespace Models.HR.Chat;

/// <summary>
/// One chat room of an employee, seen from that employee.
/// </summary>
public class ChatRoomSummaryDto
{
    public int ChatRoomCode { get; set; }
    public int AllMessagesCount { get; set; }
    public int NewMessagesCount { get; set; }
    public List<ChatRoomMessageDto> NewChatRoomMessages { get; set; }
    public int PartnerCode { get; set; }
    public EmployeeListDto Partner { get; set; }
}
