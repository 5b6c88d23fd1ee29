namespace DAL.HR.Entities.Chat;

/// <summary>
/// One message of a chat room; Text is stored encrypted.
/// </summary>
public class ChatRoomMessage
{
    public int ChatRoomMessageCode { get; set; }
    public int ChatRoomCode { get; set; }
    public int SenderCode { get; set; }
    public string Text { get; set; }
    public DateTime SentAt { get; set; }
    public DateTime? ReadAt { get; set; }

    public virtual ChatRoom ChatRoom { get; set; }
    public virtual Employee Sender { get; set; }
}
