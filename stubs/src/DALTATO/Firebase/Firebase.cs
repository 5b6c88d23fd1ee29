// Stands in for the maker's framework: DALTATO.Firebase (push notifications; writes each notice to the console instead of sending it).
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
        /// <summary>Writes each notification as one console line and answers 200 OK for each.</summary>
        public static Task<List<HttpResponseMessage>> SendNotificationChat(List<FirebaseNotificationModel> notifications)
        {
            foreach (var n in notifications)
                Console.WriteLine($"push notification: tokens [{string.Join(", ", n.UserFcmTokenLst ?? new())}] title \"{n.Title}\" body \"{n.Message}\" data {n.MoreDataJson}");
            return Task.FromResult(notifications.Select(_ => new HttpResponseMessage(HttpStatusCode.OK)).ToList());
        }
    }
}
