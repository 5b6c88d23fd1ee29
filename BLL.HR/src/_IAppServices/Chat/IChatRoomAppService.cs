/*
 * Declares chat room operations: starting rooms, saving and reading messages, finding the room
 * between two partners and a room's receiver, and sending Firebase notifications for a message,
 * returning the HTTP responses. GetEmployeeChatRooms is the only synchronous member.
 */
using DAL.HR;
using DAL.HR.Entities;
using Models.HR.Chat;
using System.Net.Http;

namespace BLL.HR._IAppServices.Chat;

public interface IChatRoomAppService : ILogData
{
    Task StartChatRoom(ChatRoomDto model);
    /// <summary>
    /// This SaveMessage overload also takes a countryCode.
    /// </summary>
    Task SaveMessage(ChatRoomMessageDto model, int actionBy, string countryCode);
    Task SaveMessage(ChatRoomMessageDto model, int actionBy);
    Task<ChatRoomDto> GetChatRoom(int partner1Code, int partner2Code, int actionBy);
    List<ChatRoomSummaryDto> GetEmployeeChatRooms(int employeeCode);
    Task<List<ChatRoomMessageDto>> GetChatRoomMessages(int roomId, int actionBy, DateTime readAt);
    Task ReadMessage(int chatRoomMessageCode, DateTime actionDate);
    Task<int> GetChatRoomReceiverAsync(int chatRoomCode, int senderCode);
    Task<Employee> GetSenderAsync(int senderCode);
    Task<List<HttpResponseMessage>> SendFirebaseNotification(ChatRoomMessageDto value);


}
