/*
 * Relays chat messages through a SignalR hub. SendMessage points the data layer at the caller's
 * branch and saves the message, then broadcasts it to the room's group and sends Firebase and web
 * notifications. JoinRoom and SendMessage both build the group name as room-{code}. WebNotifier
 * posts the web notification as JSON to the configured ERP publish URL.
 */
using BLL.HR._IAppServices.Chat;
using Microsoft.AspNetCore.SignalR;
using Models.HR.Chat;
using SharedKernel.HR;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace API.HR.Hubs
{
    public class ChatHub : Hub
    {
        private readonly IChatRoomAppService _appService;
        private readonly WebNotifier _webNotifier;
        public ChatHub(IChatRoomAppService appService, WebNotifier webNotifier)
        {
            _appService = appService;
            _webNotifier = webNotifier;
        }
        public async Task JoinRoom(int roomId)
        {
            // For roomId 12 the group is room-12. SendMessage builds the same string, so both
            // formats must stay identical.
            await Groups.AddToGroupAsync(Context.ConnectionId, $"room-{roomId}");
        }
        public async Task SendMessage(int chatRoomCode, int senderCode, string message, int branchId, int actionBy, string countryCode)
        {
            try
            {
                // The branch and connection string are set before any service call in this method,
                // so the save and lookups below run after SetAppConnectionString for this
                // branchId.
                DAL.HR.ApplicationContext.ConnectionManager.BranchId = branchId;
                DAL.HR.ApplicationContext.ConnectionManager.SetAppConnectionString();
                var chatRoomMessage = new ChatRoomMessageDto
                {
                    ChatRoomCode = chatRoomCode,
                    SenderCode = senderCode,
                    Text = message,
                    SentAt = DateTime.Now
                };
                // The catch rethrows, so a failure here or in any later step stops every step
                // after it, including the broadcast and both notifications.
                await _appService.SaveMessage(chatRoomMessage, actionBy, countryCode);

                var receiverCode = await _appService.GetChatRoomReceiverAsync(chatRoomCode, senderCode);
                var sender = await _appService.GetSenderAsync(senderCode);
                // Arabic_Name is used when IsSecondLang is true, otherwise Name. If the sender is
                // null, the name is null.
                var senderName = HeaderDataProperties.IsSecondLang ? sender?.Arabic_Name : sender?.Name;

                // The caller joins the group even without a prior JoinRoom, so the sender also
                // receives the broadcast.
                await Groups.AddToGroupAsync(Context.ConnectionId, $"room-{chatRoomCode}");

                // SentAt is the single local DateTime.Now set above, so the broadcast and the web
                // notification carry the same timestamp.
                await Clients.Group($"room-{chatRoomCode}").SendAsync("ReceiveMessage", chatRoomCode, senderCode, message, chatRoomMessage.SentAt);

                var resposeMessages = await _appService.SendFirebaseNotification(new ChatRoomMessageDto
                {
                    ChatRoomCode = chatRoomCode,
                    SenderCode = senderCode,
                    Text = message,
                    ReceiverEmployeeCode = receiverCode,
                    SenderName = senderName,

                });

                await _webNotifier.NotifyWebUsersAsync(chatRoomCode, receiverCode, senderCode, senderName, message, chatRoomMessage.SentAt, chatRoomMessage.ChatRoomMessageCode);

            }
            catch (Exception)
            {
                throw;

            }
        }

    }
    public class WebNotifier
    {
        private readonly HttpClient _httpClient;

        public WebNotifier(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
        public async Task NotifyWebUsersAsync(int roomId, int receiverEmployeeCode, int senderId, string senderName, string message, DateTime sentAt, int chatRoomMessageCode)
        {
            var data = new
            {
                roomId = roomId,
                receiverEmployeeCode = receiverEmployeeCode,
                senderId,
                senderName,
                message,
                sentAt,
                chatRoomMessageCode
            };
            // PostAsJsonAsync throws on a transport failure but not on an error status code, and
            // the status is not checked here.
            var responseMessage = await _httpClient.PostAsJsonAsync(DAL.HR.ApplicationContext.AppConfiguration.ErpPublishURL + "/Personal/ChatNotify/NotifyWebUsers", data);
            var responseBody = responseMessage.Content.ToString();

        }

    }
}
