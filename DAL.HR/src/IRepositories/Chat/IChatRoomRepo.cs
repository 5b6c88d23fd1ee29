using DAL.HR.Entities;
using DAL.HR.Entities.Chat;

namespace DAL.HR.IRepositories.Chat
{
    /// <summary>
    /// Chat rooms and their messages. Adds only stage; the caller commits.
    /// </summary>
    public interface IChatRoomRepo<T>
    {
        Task<T> GetChatRoomAsync(int partner1Code, int partner2Code);
        Task<T> GetChatRoomAsync(int chatRoomCode);
        Task AddChatRoomAsync(T chatRoom);
        Task AddChatRoomMessageAsync(ICollection<ChatRoomMessage> messages);
        void AddChatRoomMessage(ChatRoomMessage message);
        IEnumerable<T> GetEmployeeChatRooms(int employeeCode);
        /// <summary>
        /// Marks the room's unread messages that the reader did not send as read.
        /// </summary>
        Task UpdateChatRoomMessageReadAsync(int chatRoomCode, int readerCode, DateTime readAt);
        IQueryable<ChatRoomMessage> GetChatRoomMessages(int chatRoomCode);
        /// <summary>
        /// Returns the number of messages marked, 0 when the code matches none.
        /// </summary>
        Task<int> ReadMessageAsync(int chatRoomMessageCode, DateTime readAt);
        Task<Employee> GetSenderAsync(int employeeCode);
    }
}
