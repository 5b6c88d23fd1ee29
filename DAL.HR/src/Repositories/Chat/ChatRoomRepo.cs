/*
 * Reads and stages chat rooms and messages through one HRContext. Rooms are found by their two
 * partners in either order, or by room code. The read-marking methods set ReadAt on tracked
 * messages, so the change reaches the database only when the context saves. List and message reads
 * are untracked, so edits to their results are not saved.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Chat;
using DAL.HR.IRepositories.Chat;
using Microsoft.EntityFrameworkCore;

namespace DAL.HR.Repositories.Chat
{
    /// <summary>
    /// Chat rooms between two employees and their messages. Writes only stage; the unit of work
    /// saves them.
    /// </summary>
    public class ChatRoomRepo : IChatRoomRepo<ChatRoom>
    {
        /// <summary>
        /// Shared by every method here, so added rooms, added messages and ReadAt changes all wait
        /// for this context's save.
        /// </summary>
        private readonly HRContext _context;
        public ChatRoomRepo(HRContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The room of the two employees, whichever of them opened it.
        /// </summary>
        public Task<ChatRoom> GetChatRoomAsync(int partner1Code, int partner2Code)
            => _context.ChatRooms.FirstOrDefaultAsync(p => (p.Partner1Code == partner1Code && p.Partner2Code == partner2Code)
                                                          || (p.Partner1Code == partner2Code && p.Partner2Code == partner1Code));

        /// <summary>
        /// Null when no room has the code. The room comes back tracked, so edits to it are saved
        /// with the context.
        /// </summary>
        public Task<ChatRoom> GetChatRoomAsync(int chatRoomCode)
            => _context.ChatRooms.FirstOrDefaultAsync(p => p.ChatRoomCode == chatRoomCode);

        public async Task AddChatRoomAsync(ChatRoom chatRoom) => await _context.ChatRooms.AddAsync(chatRoom);

        /// <summary>
        /// Returns the AddRangeAsync task without awaiting it, so the caller must await it before
        /// saving.
        /// </summary>
        public Task AddChatRoomMessageAsync(ICollection<ChatRoomMessage> messages) => _context.ChatRoomMessages.AddRangeAsync(messages);

        public void AddChatRoomMessage(ChatRoomMessage message) => _context.ChatRoomMessages.Add(message);

        /// <summary>
        /// Matches the employee in either partner slot and loads every message and both partners of
        /// each room. The query runs untracked and is materialized, so long histories make it
        /// costly.
        /// </summary>
        public IEnumerable<ChatRoom> GetEmployeeChatRooms(int employeeCode)
            => _context.ChatRooms.AsNoTracking()
                .Include(p => p.ChatRoomMessages).Include(p => p.Partner1).Include(p => p.Partner2)
                .Where(p => p.Partner1Code == employeeCode || p.Partner2Code == employeeCode)
                .ToList();

        public async Task UpdateChatRoomMessageReadAsync(int chatRoomCode, int readerCode, DateTime readAt)
        {
            // Loads tracked only the messages that are still unread and were not sent by the
            // reader. When none match, the list is empty and nothing changes.
            var messages = await _context.ChatRoomMessages.Where(p => p.ChatRoomCode == chatRoomCode && p.SenderCode != readerCode && p.ReadAt == null).ToListAsync();
            // Every matched message gets the same readAt. Already-read messages keep their earlier
            // time because they were filtered out.
            messages.ForEach(p => p.ReadAt = readAt);
        }

        /// <summary>
        /// Deferred and untracked: the caller can add ordering or paging before it runs, but edits
        /// to the results are not saved.
        /// </summary>
        public IQueryable<ChatRoomMessage> GetChatRoomMessages(int chatRoomCode)
            => _context.ChatRoomMessages.AsNoTracking().Where(p => p.ChatRoomCode == chatRoomCode);

        public async Task<int> ReadMessageAsync(int chatRoomMessageCode, DateTime readAt)
        {
            // FindAsync returns an already tracked message without a query, and otherwise looks
            // the message up by key.
            var message = await _context.ChatRoomMessages.FindAsync(chatRoomMessageCode);
            if (message == null)
                return 0;
            // Overwrites ReadAt even when it is already set, unlike
            // UpdateChatRoomMessageReadAsync, which skips read messages.
            message.ReadAt = readAt;
            return 1;
        }

        /// <summary>
        /// Untracked employee lookup by code, null when none matches.
        /// </summary>
        public Task<Employee> GetSenderAsync(int employeeCode)
            => _context.Employees.AsNoTracking().FirstOrDefaultAsync(p => p.EmployeeCode == employeeCode);
    }
}
