/*
 * One chat message from a sender to a receiving employee. SentAt is non-nullable, while ReadAt is
 * nullable.
 */
namespace Models.HR.Chat;

public class ChatRoomMessageDto
{
    public int ChatRoomMessageCode { get; set; }
    public int ChatRoomCode { get; set; }
    public int SenderCode { get; set; }
    public int ReceiverEmployeeCode { get; set; }
    public string SenderName { get; set; }
    public string Text { get; set; }
    public DateTime SentAt { get; set; }
    public DateTime? ReadAt { get; set; }
}
