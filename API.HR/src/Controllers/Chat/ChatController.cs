/*
 * Serves chat between a manager and an employee: finding a room, listing its messages, saving new
 * messages, marking a message read, listing an employee's rooms, and pushing a message to
 * connected clients and to Firebase. Storage and lookups go through IChatRoomAppService, while
 * real-time delivery uses the injected IHubContext<ChatHub> to broadcast to a SignalR group named
 * after the room. Saving and pushing are separate actions, so a caller that wants both must post
 * the message and then call NotifyFlutterUsers.
 */
using BLL.HR._IAppServices.Chat;
using DAL.HR.Model.Attendance.Search;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Models.HR.Attendance;
using Models.HR.Chat;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using DALTATO.ApiCoreBase;
using DALTATO.Integration;
using System;
using System.Threading.Tasks;
using API.HR.Hubs;

namespace API.HR.Controllers.Chat
{
    public class ChatController : DALTATOControllerBaseController
    {
        readonly IChatRoomAppService _appService;
        private readonly IHubContext<ChatHub> _hubContext;

        public ChatController(IChatRoomAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager, IHubContext<ChatHub> hubContext)
        : base(configuration, integrationManager)
        {
            _appService = appService;
            _hubContext = hubContext;
        }

        [HttpGet("room")]
        public async Task<IActionResult> GetRoom(int managerId, int employeeId)
        {

            try
            {

                var room = await _appService.GetChatRoom(managerId, employeeId, ActionBy);
                return GetOk(room);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }
        }

        [HttpGet("messages/{chatRoomCode}")]
        public async Task<IActionResult> GetMessages(int chatRoomCode)
        {
            try
            {
                var messages = await _appService.GetChatRoomMessages(chatRoomCode, ActionBy, ActionDate);
                return GetOk(messages);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }

        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ChatRoomMessageDto value)
        {
            try
            {
                // SentAt is set from ActionDate on the server, replacing any client-supplied time,
                // and the echoed DTO carries that value.
                value.SentAt = ActionDate;
                await _appService.SaveMessage(value, ActionBy);
                return GetOk(value);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }
        }
        /// <summary>
        /// دریافت چت های یک کارمند
        /// </summary>
        /// <param name="employeeCode">کارمند</param>
        [HttpGet("GetEmployeeChatRooms")]
        public async Task<IActionResult> GetEmployeeChatRooms(int employeeCode)
        {
            try
            {

                // Unlike the other service calls here this one is not awaited; its return value is
                // passed to GetOk as is.
                var employeeChatRooms = _appService.GetEmployeeChatRooms(employeeCode);

                return GetOk(employeeChatRooms);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        /// <summary>
        /// مشاهده پیام ها
        /// </summary>
        /// <param name="chatRoomMessageCode">پیام</param>
        [HttpGet("ReadMessage")]
        public async Task<IActionResult> ReadMessage(int chatRoomMessageCode)
        {
            try
            {
                await _appService.ReadMessage(chatRoomMessageCode, ActionDate);
                // The response body is the ActionDate handed to ReadMessage, not a result from the
                // service.
                return GetOk(ActionDate);
            }
            catch (Exception ex)
            {
                return await DALTATOException.GetException(ex);
            }
        }
        [HttpPost("NotifyFlutterUsers")]
        public async Task<IActionResult> NotifyFlutterUsers([FromBody] ChatRoomMessageDto value)
        {

            try
            {
                // For ChatRoomCode 42 the group is "room-42", so only connections in that group
                // get ReceiveMessage with room, sender, text and sent time; if this broadcast
                // throws, the Firebase step never runs.
                await _hubContext.Clients.Group($"room-{value.ChatRoomCode}").SendAsync("ReceiveMessage", value.ChatRoomCode, value.SenderCode, value.Text, value.SentAt);

                // The notification result is kept but unused; the response is true whenever both
                // calls finish without an exception.
                var hasNotifiyObj = await _appService.SendFirebaseNotification(value);
                return GetOk(true);
            }
            catch (Exception ex) { return await DALTATOException.GetException(ex); }
        }


    }

}
