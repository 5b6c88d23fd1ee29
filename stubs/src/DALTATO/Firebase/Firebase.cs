// Stands in for the maker's framework: DALTATO.Firebase (push notifications; records instead of sending).
using System.Net;
using DALTATO.Firebase.Models;

namespace DALTATO.Firebase.Models
{
    public class FirebaseNotificationModel
    {
        public List<string> UserFcmTokenLst { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        public int Status { get; set; }
        public string MoreDataJson { get; set; }
        public string icon { get; set; }
        public string image { get; set; }
        public string imageUrl { get; set; }
    }
}

namespace DALTATO.Firebase
{
    public static class FirebaseNotification
    {
        /// <summary>Every notification "sent" so far, in order.</summary>
        public static List<FirebaseNotificationModel> Sent { get; } = new();

        /// <summary>Records the notifications and answers 200 OK for each.</summary>
        public static Task<List<HttpResponseMessage>> SendNotificationChat(List<FirebaseNotificationModel> notifications)
        {
            lock (Sent) Sent.AddRange(notifications);
            return Task.FromResult(notifications.Select(_ => new HttpResponseMessage(HttpStatusCode.OK)).ToList());
        }
    }
}
