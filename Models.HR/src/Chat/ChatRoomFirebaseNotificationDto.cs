namespace Models.HR.Chat;

/// <summary>
/// Extra data sent with a chat push notification.
/// </summary>
public class ChatRoomFirebaseNotificationDto
{
    public int ChatRoomCode { get; set; }
    public int SenderCode { get; set; }
    public string Text { get; set; }
    public string SenderName { get; set; }
}
