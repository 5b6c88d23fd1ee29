/*
 * Runs one-to-one chat between employees. It opens or creates rooms for a partner pair, stores
 * messages, lists an employee's rooms with message counts, returns a room's messages after marking
 * them read, marks single messages read, resolves the receiver and sender, and sends Firebase push
 * notifications. SaveMessage encrypts message text with EncryptionManagerNew before storing it.
 * The DecryptText extension reverses that on message DTOs before they are returned. Write paths
 * end with a unit-of-work Commit. Partner image paths come from GetImagePathUser on the
 * HRCommonAppService base.
 */
using BLL.HR._IAppServices;
using BLL.HR._IAppServices.Chat;
using DAL.HR;
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DAL.HR.Entities.Chat;
using Microsoft.EntityFrameworkCore;
using Models.HR.Chat;
using Models.HR.Personal;
using Models.HR.Resource;
using SharedKernel.Global.Entities;
using SharedKernel.HR;
using SharedKernel.HR.Helper;
using AutoMapper;
using Newtonsoft.Json;
using DALTATO.Dapper;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using DALTATO.Firebase;
using DALTATO.Firebase.Models;

namespace BLL.HR.AppServices.Chat
{
    public class ChatRoomAppService : HRCommonAppService, IChatRoomAppService, ILogData
    {

        #region 0.0 Variables

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }

        #endregion

        #region 0.1 CTor

        public ChatRoomAppService(IUnitOfWork unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        #region 1.0 Saver

        /// <summary>
        /// A room is created only when none exists for the partner pair and the model carries a
        /// messages collection. After the room is added, each message gets the room's ChatRoomCode.
        /// The messages are then added and everything is committed together.
        /// </summary>
        public async Task StartChatRoom(ChatRoomDto model)
        {
            var chatRoom = await _unitOfWork.ChatRoomRepo.GetChatRoomAsync(model.Partner1Code, model.Partner2Code);
            if (chatRoom is null && model.ChatRoomMessages is not null)
            {
                chatRoom = _mapper.Map<ChatRoom>(model);
                await _unitOfWork.ChatRoomRepo.AddChatRoomAsync(chatRoom);
                chatRoom.ChatRoomMessages?.ToList().ForEach(p => p.ChatRoomCode = chatRoom.ChatRoomCode);
                await _unitOfWork.ChatRoomRepo.AddChatRoomMessageAsync(chatRoom.ChatRoomMessages);
                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The text is encrypted before the message is added. The generated message code is copied
        /// back onto the model after Commit.
        /// </summary>
        public async Task SaveMessage(ChatRoomMessageDto model, int actionBy)
        {
            var message = _mapper.Map<ChatRoomMessage>(model);
            message.Text = EncryptionManagerNew.Encrypt(message.Text);
            _unitOfWork.ChatRoomRepo.AddChatRoomMessage(message);
            _unitOfWork.Commit();

            model.ChatRoomMessageCode = message.ChatRoomMessageCode;
        }

        /// <summary>
        /// Same steps as the two-argument overload: encrypt, add, commit, then copy the message
        /// code back.
        /// </summary>
        public async Task SaveMessage(ChatRoomMessageDto model, int actionBy, string countryCode)
        {
            var message = _mapper.Map<ChatRoomMessage>(model);
            message.Text = EncryptionManagerNew.Encrypt(message.Text);
            _unitOfWork.ChatRoomRepo.AddChatRoomMessage(message);
            _unitOfWork.Commit();

            model.ChatRoomMessageCode = message.ChatRoomMessageCode;
        }

        /// <summary>
        /// When no room exists for the pair and the partners differ, actionBy must hold privilege
        /// over partner2 for the current country code, or CustomException is thrown. If the check
        /// passes, an empty room is created and committed.
        /// </summary>
        public async Task<ChatRoomDto> GetChatRoom(int partner1Code, int partner2Code, int actionBy)
        {
            var chatRoom = await _unitOfWork.ChatRoomRepo.GetChatRoomAsync(partner1Code, partner2Code);
            if (chatRoom is null && partner1Code != partner2Code)
            {
                if (!_unitOfWork.HRCommonRepo.CheckEmployeePrivilageRequest(actionBy, new List<int> { partner2Code }, ConnectionManager.CountryCode))
                {
                    throw new CustomException(HRCommonRes.MsgChatNotValidToThisEmployee);
                }

                chatRoom = new ChatRoom
                {
                    Partner1Code = partner1Code,
                    Partner2Code = partner2Code
                };

                await _unitOfWork.ChatRoomRepo.AddChatRoomAsync(chatRoom);
                _unitOfWork.Commit();
            }

            return _mapper.Map<ChatRoomDto>(chatRoom);
        }



        /// <summary>
        /// For each room, NewMessagesCount counts messages with no ReadAt sent by the other party.
        /// For example, 5 messages with 2 unread from the partner and 1 unread from the employee
        /// give 5 and 2. NewChatRoomMessages holds all of the room's messages, decrypted. Partner
        /// is whichever side is not employeeCode.
        /// </summary>
        public List<ChatRoomSummaryDto> GetEmployeeChatRooms(int employeeCode)
        {
            var chatRooms = _unitOfWork.ChatRoomRepo.GetEmployeeChatRooms(employeeCode);
            var result = chatRooms.Select(p => new ChatRoomSummaryDto
            {
                ChatRoomCode = p.ChatRoomCode,
                AllMessagesCount = p.ChatRoomMessages?.Count ?? 0,
                NewMessagesCount = p.ChatRoomMessages?.Where(x => !x.ReadAt.HasValue && x.SenderCode != employeeCode)
                    .Count() ?? 0,
                NewChatRoomMessages = _mapper.Map<List<ChatRoomMessageDto>>(p.ChatRoomMessages).DecryptText(),
                PartnerCode = p.Partner1Code == employeeCode ? p.Partner2Code : p.Partner1Code,
                Partner = p.Partner1Code == employeeCode ? _mapper.Map<EmployeeListDto>(p.Partner2) : _mapper.Map<EmployeeListDto>(p.Partner1)
            }).ToList();

            // When no user image path is found, the serverPath returned through the out parameter
            // is used instead.
            result.ForEach(x =>
            {
                var ImagePath = GetImagePathUser(x.Partner.EmployeeImageFolder, x.Partner.Sex, out string serverPath);
                x.Partner.ImagePath = !string.IsNullOrEmpty(ImagePath) ? ImagePath : serverPath;
            });
            return result;
        }

        #endregion

        #region 2.0 Getter

        /// <summary>
        /// actionBy is a security user code, resolved here to its employee code. The room must
        /// exist, the user must be linked to an employee, and that employee must be one of the
        /// room's partners, each failing with its own message.
        /// </summary>
        public async Task<List<ChatRoomMessageDto>> GetChatRoomMessages(int chatRoomCode, int actionBy, DateTime readAt)
        {
            var actionByEmployeeCode = _unitOfWork.SecurityUserRepo.GetAllAsQueryable().FirstOrDefault(p => p.SecurityUserCode == actionBy)?.EmployeeCode;
            var chatRoom = await _unitOfWork.ChatRoomRepo.GetChatRoomAsync(chatRoomCode) ?? throw new CustomException(HRCommonRes.MsgChatRoomNotExist);

            if (actionByEmployeeCode is null)
            {
                throw new CustomException(HRCommonRes.MsgChatUserNotRelatedToEmployee);
            }
            if (chatRoom.Partner1Code != actionByEmployeeCode && chatRoom.Partner2Code != actionByEmployeeCode)
            {
                throw new CustomException(HRCommonRes.MsgChatUserNotPartnerInChatRoom);
            }
            // The read update is committed before the messages are loaded, so the returned list is
            // read after that change is saved. The messages are ordered by SentAt, oldest first.
            await _unitOfWork.ChatRoomRepo.UpdateChatRoomMessageReadAsync(chatRoomCode, actionByEmployeeCode.Value, readAt);
            _unitOfWork.Commit();
            var messages = _unitOfWork.ChatRoomRepo.GetChatRoomMessages(chatRoomCode).OrderBy(p => p.SentAt).ToList();
            return _mapper.Map<List<ChatRoomMessageDto>>(messages).DecryptText();
        }

        /// <summary>
        /// A zero result from ReadMessageAsync is reported as a missing chat room, and Commit runs
        /// only when the result is non-zero.
        /// </summary>
        public async Task ReadMessage(int chatRoomMessageCode, DateTime actionDate)
        {
            var result = await _unitOfWork.ChatRoomRepo.ReadMessageAsync(chatRoomMessageCode, actionDate);
            if (result == 0)
            {
                throw new CustomException(HRCommonRes.MsgChatRoomNotExist);
            }
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Returns 0 when the room is missing, and otherwise the partner who is not the sender. For
        /// example, room (4, 9) with sender 9 gives 4, and a sender matching neither side gives
        /// Partner1Code.
        /// </summary>
        public async Task<int> GetChatRoomReceiverAsync(int chatRoomCode, int senderCode)
        {
            var chatRoom = await _unitOfWork.ChatRoomRepo.GetChatRoomAsync(chatRoomCode);
            if (chatRoom == null)
            {
                return 0;
            }
            return chatRoom.Partner1Code == senderCode ? chatRoom.Partner2Code : chatRoom.Partner1Code;
        }

        /// <summary>
        /// A missing sender yields an empty Employee rather than null.
        /// </summary>
        public async Task<Employee> GetSenderAsync(int senderCode)
        {
            var sender = await _unitOfWork.ChatRoomRepo.GetSenderAsync(senderCode);
            if (sender == null)
            {
                return new Employee();
            }
            return sender;
        }

        /// <summary>
        /// FCM tokens are looked up by the receiver's employee code. The sender name is Arabic_Name
        /// when the request header marks the second language, and Name otherwise. The JSON payload
        /// carries the room code, sender code, text and sender name, and the raw HTTP responses are
        /// returned.
        /// </summary>
        public async Task<List<HttpResponseMessage>> SendFirebaseNotification(ChatRoomMessageDto value)
        {

            var userFcmTokenLst = _unitOfWork.HRCommonRepo.GetUserFcmTokenByEmployeeCode(receiverEmployeeCode: value.ReceiverEmployeeCode);

            var Sender = _unitOfWork.EmployeeRepo.GetById(value.SenderCode);
            var SenderName = HeaderDataProperties.IsSecondLang ? Sender?.Arabic_Name : Sender?.Name;
            var MoreDataJson = JsonConvert.SerializeObject(new ChatRoomFirebaseNotificationDto()
            {
                ChatRoomCode = value.ChatRoomCode,
                SenderCode = value.SenderCode,
                Text = value.Text,
                SenderName = SenderName
            });
            var httpResponseMessageList = await FirebaseNotification.SendNotificationChat(new List<FirebaseNotificationModel>()
            {
                new FirebaseNotificationModel()
                {
                    UserFcmTokenLst = userFcmTokenLst,
                    Message = value.Text,
                    Title = SenderName,
                    Status = 1, // Send Message Type
                    MoreDataJson = MoreDataJson,
                    icon = "",
                    image = "",
                    imageUrl = "",
                },
            });

            var responseStringList = new List<string>();

            foreach (var p in httpResponseMessageList)
            {
                responseStringList.Add(await p.Content.ReadAsStringAsync());
            }
            return httpResponseMessageList;
        }

        #endregion


    }

    #region Extensions

    public static class ChatRoomMessageExtensions
    {
        /// <summary>
        /// A null list yields a new empty list. ToList copies the list but not the DTO objects, so
        /// decrypting also changes the caller's items. Messages with null or empty text are left as
        /// they are.
        /// </summary>
        public static List<ChatRoomMessageDto> DecryptText(this List<ChatRoomMessageDto> messages)
        {
            if (messages is null)
            {
                return new List<ChatRoomMessageDto>();
            }

            var result = messages.ToList();

            foreach (var message in result)
            {
                if (!string.IsNullOrEmpty(message.Text))
                {
                    message.Text = EncryptionManagerNew.Decrypt(message.Text);
                }
            }

            return result;
        }
    }

    #endregion
}
