/*
 * A chat between two partner codes, carrying its messages as ChatRoomMessageDto items.
 */
namespace Models.HR.Chat;

public class ChatRoomDto
{
    public int ChatRoomCode { get; set; }
    public int Partner1Code { get; set; }
    public int Partner2Code { get; set; }
    public List<ChatRoomMessageDto> ChatRoomMessages { get; set; }
}
