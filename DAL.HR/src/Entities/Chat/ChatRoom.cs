/*
 * Each room joins two employees through separate code and navigation pairs. Employee keeps the
 * rooms where it is Partner1 apart from the rooms where it is Partner2.
 */
namespace DAL.HR.Entities.Chat;

/// <summary>
/// A conversation between two employees.
/// </summary>
public class ChatRoom
{
    public int ChatRoomCode { get; set; }
    public int Partner1Code { get; set; }
    public int Partner2Code { get; set; }

    public virtual Employee Partner1 { get; set; }
    public virtual Employee Partner2 { get; set; }
    public virtual ICollection<ChatRoomMessage> ChatRoomMessages { get; set; } = new List<ChatRoomMessage>();
}
