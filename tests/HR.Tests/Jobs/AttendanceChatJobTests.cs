/*
 * Drives the attendance-sheet and chat endpoints over HTTP through the Api helpers, and the chat
 * hub over SignalR long polling on the in-memory test server. Each test builds its own section,
 * employees and users through JobRows, so tests share the database without overlap. Every
 * attendance call uses March 2031. Results are checked against the JSON answers, against payroll's
 * TimeSheet table through JobRows.Payroll, and for chat against ChatRoomMessages read with Dapper.
 * The hub test also listens on a loopback HttpListener to catch the message the hub posts on to
 * ErpPublishURL.
 */
using DAL.HR.ApplicationContext;
using DAL.HR.Entities;
using DALTATO.Dapper;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// The attendance-sheet jobs (sheets with the payroll sync, edit rights, close, reopen, enquiry) and
/// the chat jobs over HTTP and through the chat hub.
/// </summary>
public class AttendanceChatJobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so TestApp.Instance is read before every test
    /// runs. The value itself is discarded.
    /// </summary>
    public AttendanceChatJobTests() => _ = TestApp.Instance;

    // ---- Attendance sheet

    /// <summary>A new section and position under one code with two employees in it.</summary>
    static (string, int, int) Staff()
    {
        var place = JobRows.Place();
        // Both employees are made in the new section, so that section's sheet lists exactly these
        // two.
        return (place, JobRows.Employee(place).EmployeeCode, JobRows.Employee(place).EmployeeCode);
    }

    /// <summary>
    /// Every attendance request here names March 2031 and only the given section.
    /// </summary>
    static object Search(string place) => new { month = 3, year = 2031, sectionCodes = new[] { place } };

    /// <summary>
    /// Reduces each sheet row to its employee code and its day-1 value, c01, which is null when no
    /// day was saved.
    /// </summary>
    static async Task<(int, string)[]> Sheets(string place) =>
        (await Api.Post("api/AttendanceSheet/GetTimeSheet", Search(place))).EnumerateArray().Select(s => (s.GetProperty("employeeCode").GetInt32(), s.GetProperty("c01").GetString())).ToArray();

    /// <summary>
    /// The user defaults to 0. The reopening test passes 7 so it can check who closed the sheet.
    /// </summary>
    static Task<JsonElement> Close(string place, int user = 0) => JobRows.As(user, () => Api.Post("api/AttendanceSheet/CloseAttendances", Search(place)));

    [Fact]
    public async Task TimeSheetsAreListedSavedAndSentToPayroll()
    {
        var (place, a, b) = Staff();
        // Before any save, both employees are listed with no day-1 value.
        Assert.Equal([(a, null), (b, null)], await Sheets(place));
        object Sheet(int employee, string day) => new { employeeCode = employee, period = 3, pYear = 2031, c01 = day };
        // Payroll's TimeSheet keeps day 1 in column [01].
        const string payroll = "SELECT EmployeeCode, [01] FROM TimeSheet WHERE SectionCode = @Key AND Period = 3 AND PYear = 2031 ORDER BY EmployeeCode";

        await Api.Post("api/AttendanceSheet", new[] { Sheet(a, "P"), Sheet(b, "P") });
        // Both saved days reach payroll as one row per employee, in code order.
        JobRows.Payroll(payroll, place, (a, "P"), (b, "P"));
        // The sheets of one save reach payroll with one modification time.
        JobRows.Payroll("SELECT COUNT(DISTINCT MDT) FROM TimeSheet WHERE SectionCode = @Key", place, 1);
        // A second save of the same employee and period updates its sheet, here and in payroll.
        await Api.Post("api/AttendanceSheet", new[] { Sheet(a, "A") });
        // The sheet for b is untouched by the second save.
        Assert.Equal([(a, "A"), (b, "P")], await Sheets(place));
        JobRows.Payroll(payroll, place, (a, "A"), (b, "P"));
    }

    [Fact]
    public async Task UserModifyRightsAreKeptOncePerUser()
    {
        // Two fresh user numbers. No rights are saved for `other`, so only the row for `user`
        // comes back.
        int user = JobRows.Next(), other = JobRows.Next();
        const string save = "api/AttendanceSheet/SaveUserModifyAttendance";
        // The first save sets 3 days before today and 1 after. The second save, for the same user,
        // sets 5 before and leaves the after value out.
        await JobRows.As(7, () => Api.Post(save, new[] { new { securityUserCode = user, periodAllowedModifiedBeforeTodayDate = 3, periodAllowedModifiedAfterTodayDate = 1 } }));
        await JobRows.As(8, () => Api.Post(save, new[] { new { securityUserCode = user, periodAllowedModifiedBeforeTodayDate = 5 } }));
        var right = (await Api.Post("api/AttendanceSheet/GetUserModifyAttendance", new[] { user, other })).EnumerateArray().Single();
        // One row per user: the second save replaced both periods, so the after value is now null.
        // createdBy 7 and modifiedBy 8 match the numbers given with the first and second saves.
        Assert.Equal((5, JsonValueKind.Null, 7, 8), (right.GetProperty("periodAllowedModifiedBeforeTodayDate").GetInt32(), right.GetProperty("periodAllowedModifiedAfterTodayDate").ValueKind,
            right.GetProperty("createdBy").GetInt32(), right.GetProperty("modifiedBy").GetInt32()));
    }

    [Fact]
    public async Task ClosingASectionTakesItsEmployeesOffTheSheet()
    {
        var (place, a, b) = Staff();
        // The close answer holds one record whose detail lists both employees.
        var closed = (await Close(place)).EnumerateArray().Single();
        Assert.Equal([a, b], JobRows.Codes(closed.GetProperty("closeAttendanceDetail")));
        // Closed employees no longer appear on the sheet.
        Assert.Empty(await Sheets(place));
        // Closing again lists only the employee who joined since; the same record now holds all three.
        var c = JobRows.Employee(place).EmployeeCode;
        Assert.Equal([c], JobRows.Codes((await Close(place)).EnumerateArray().Single().GetProperty("closeAttendanceDetail")));
        Assert.Empty(await Sheets(place));
        // The section and period still have a single closed record.
        Assert.Single((await Api.Post("api/AttendanceSheet/GetClosedAttendance", Search(place))).EnumerateArray());
    }

    [Fact]
    public async Task ReopeningBringsTheEmployeesBackAndKeepsTheCloser()
    {
        var (place, a, b) = Staff();
        await Close(place, 7);
        // The reopen is made with 8 where the close was made with 7.
        await JobRows.As(8, () => Api.Post("api/AttendanceSheet/ReOpenAttendance", Search(place)));
        // Both employees are listed again, with no day-1 value.
        Assert.Equal([(a, null), (b, null)], await Sheets(place));
        var header = (await Api.Post("api/AttendanceSheet/GetClosedAttendance", Search(place))).EnumerateArray().Single();
        // The header keeps 7 as its creator and records 8 as its modifier.
        Assert.Equal((7, 8), (header.GetProperty("createdBy").GetInt32(), header.GetProperty("modifiedBy").GetInt32()));
    }

    [Fact]
    public async Task ClosedAttendanceEnquiryListsTheRecordAndItsEmployees()
    {
        var (place, a, b) = Staff();
        // Before any close, the enquiry finds no record for the section.
        Assert.Empty((await Api.Post("api/AttendanceSheet/GetClosedAttendance", Search(place))).EnumerateArray());
        await Close(place);
        var header = (await Api.Post("api/AttendanceSheet/GetClosedAttendance", Search(place))).EnumerateArray().Single();
        Assert.Equal((place, 3, 2031), (header.GetProperty("sectionCode").GetString(), header.GetProperty("period").GetInt32(), header.GetProperty("pYear").GetInt32()));
        // The employee codes are sorted before the comparison.
        Assert.Equal([a, b], JobRows.Codes(await Api.Post("api/AttendanceSheet/GetEmployeeClosedAttandance", Search(place))).Order());
    }

    // ---- Chat

    /// <summary>
    /// Two active employees, each with a user; the first user may see the second employee.
    /// Returns the employees, the users and the first employee's name.
    /// </summary>
    static (int, int, int, int, string) Pair()
    {
        Employee first = JobRows.Employee(), second = JobRows.Employee();
        int e1 = first.EmployeeCode, e2 = second.EmployeeCode, u1 = JobRows.User(e1).SecurityUserCode, u2 = JobRows.User(e2).SecurityUserCode;
        // This link lets u1 reach e2. Nothing links u1 to other employees, which the refusal
        // checks rely on.
        JobRows.Saved(new SecurityUserEmployee { SecurityUserCode = u1, EmployeeCode = e2 });
        // The Arabic name is what the ar-EG hub test expects as the sender's name.
        return (e1, e2, u1, u2, first.Arabic_Name);
    }

    /// <summary>
    /// Asks for the room of an employee pair and returns its code.
    /// </summary>
    static async Task<int> Room(int user, int partner1, int partner2) =>
        (await JobRows.As(user, () => Api.Get($"api/Chat/room?managerId={partner1}&employeeId={partner2}"))).GetProperty("chatRoomCode").GetInt32();

    /// <summary>
    /// Posts a message as the given sender employee.
    /// </summary>
    static Task<JsonElement> Send(int room, int sender, string text) => Api.Post("api/Chat", new { chatRoomCode = room, senderCode = sender, text });

    /// <summary>
    /// Returns the message texts of the room as the given user sees them.
    /// </summary>
    static async Task<string[]> History(int user, int room) =>
        (await JobRows.As(user, () => Api.Get($"api/Chat/messages/{room}"))).EnumerateArray().Select(m => m.GetProperty("text").GetString()).ToArray();

    /// <summary>A hub client on the test server that has joined the room, and its first ReceiveMessage.</summary>
    static async Task<(HubConnection, Task<(int, int, string)>)> Join(int room, string language = "en-US")
    {
        var server = TestApp.Instance.Server;
        var hub = new HubConnectionBuilder().WithUrl(new Uri(server.BaseAddress, "chatHub"), o =>
        {
            // The handler comes from the in-memory test server, so every request stays inside the
            // process.
            o.HttpMessageHandlerFactory = _ => server.CreateHandler();
            // Long polling runs over plain HTTP requests, which the handler above serves.
            o.Transports = HttpTransportType.LongPolling;
            // Sent as Accept-Language. The ERP test passes ar-EG and expects the sender's Arabic
            // name.
            o.Headers["Accept-Language"] = language;
        }).Build();
        var received = new TaskCompletionSource<(int, int, string)>();
        // Only the first ReceiveMessage completes the task; TrySetResult ignores any later ones.
        hub.On<int, int, string, DateTime>("ReceiveMessage", (code, sender, text, _) => received.TrySetResult((code, sender, text)));
        await hub.StartAsync();
        await hub.InvokeAsync("JoinRoom", room);
        // A five-second limit, so a missing broadcast fails the test instead of hanging it.
        return (hub, received.Task.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public async Task ChatRoomIsOpenedOncePerPairForAllowedEmployeesOnly()
    {
        var (e1, e2, u1, _, _) = Pair();
        var room = await Room(u1, e1, e2);
        // Swapping the two partners gives back the same room.
        Assert.Equal(room, await Room(u1, e2, e1));
        // A fresh employee that u1 is not linked to is refused with 400.
        var refused = await JobRows.As(u1, () => Api.Get($"api/Chat/room?managerId={e1}&employeeId={JobRows.Employee().EmployeeCode}", HttpStatusCode.BadRequest));
        Assert.Equal("You are not allowed to chat with this employee", refused.GetString());
    }

    [Fact]
    public async Task InboxCountsTheMessagesAndTheUnreadOnesFromThePartner()
    {
        var (e1, e2, u1, _, _) = Pair();
        var room = await Room(u1, e1, e2);
        // Two messages come from e1 and one from e2.
        foreach (var (sender, text) in new[] { (e1, "one"), (e1, "two"), (e2, "three") })
            await Send(room, sender, text);
        var inbox = (await Api.Get($"api/Chat/GetEmployeeChatRooms?employeeCode={e2}")).EnumerateArray().Single();
        // In e2's inbox there are 3 messages in all, of which 2 count as new: the two sent by
        // partner e1.
        Assert.Equal((room, 3, 2, e1), (inbox.GetProperty("chatRoomCode").GetInt32(), inbox.GetProperty("allMessagesCount").GetInt32(),
            inbox.GetProperty("newMessagesCount").GetInt32(), inbox.GetProperty("partnerCode").GetInt32()));
        // The list carries all three texts. They are sorted because their order is not asserted.
        Assert.Equal(["one", "three", "two"], inbox.GetProperty("newChatRoomMessages").EnumerateArray().Select(m => m.GetProperty("text").GetString()).Order());
        // No image file is stored for e1, so the path is the default male image, which
        // GetImagePathUser gives when no file exists and the sex is not false.
        Assert.Equal("/EmployeeImages/male.png", inbox.GetProperty("partner").GetProperty("imagePath").GetString());
    }

    [Fact]
    public async Task SentMessageIsStoredEncrypted()
    {
        var (e1, e2, u1, u2, _) = Pair();
        var room = await Room(u1, e1, e2);
        var text = Api.Unique("hello ");
        var code = (await Send(room, e1, text)).GetProperty("chatRoomMessageCode").GetInt32();
        var stored = DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString, "SELECT Text FROM ChatRoomMessages WHERE ChatRoomMessageCode = @C", new() { { "C", code } }).Single();
        // The stored Text differs from the text that was sent, yet the partner's history returns
        // the sent text.
        Assert.NotEqual(text, stored);
        Assert.Equal([text], await History(u2, room));
    }

    [Fact]
    public async Task HistoryIsForPartnersOnlyAndMarksMessagesRead()
    {
        var (e1, e2, u1, u2, _) = Pair();
        // The user of another pair, who is not a partner in this room.
        var (_, _, outsider, _, _) = Pair();
        var room = await Room(u1, e1, e2);
        var first = (await Send(room, e1, "one")).GetProperty("chatRoomMessageCode").GetInt32();
        var second = (await Send(room, e2, "two")).GetProperty("chatRoomMessageCode").GetInt32();
        int[] Unread() => DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString, "SELECT ChatRoomMessageCode FROM ChatRoomMessages WHERE ChatRoomCode = @R AND ReadAt IS NULL", new() { { "R", room } }).ToArray();
        // u1 marks e2's message read by its code.
        await JobRows.As(u1, () => Api.Get($"api/Chat/ReadMessage?chatRoomMessageCode={second}"));
        // Only e1's message is still unread.
        Assert.Equal([first], Unread());
        // Opening the room marks the partner's messages read, not the opener's own.
        Assert.Equal(["one", "two"], await History(u1, room));
        // u1 opening the room leaves u1's own message unread.
        Assert.Equal([first], Unread());
        Assert.Equal(["one", "two"], await History(u2, room));
        // u2 opening the room marks e1's message read, so nothing is left unread.
        Assert.Empty(Unread());

        async Task Refused(int user, string url, string message) => Assert.Equal(message, (await JobRows.As(user, () => Api.Get(url, HttpStatusCode.BadRequest))).GetString());
        await Refused(outsider, $"api/Chat/messages/{room}", "The user is not a partner in this chat room");
        // A fresh number that has no linked employee.
        await Refused(JobRows.Next(), $"api/Chat/messages/{room}", "The user is not linked to an employee");
        // Code 0 matches no room or message, so both calls are refused with the same text.
        await Refused(u1, "api/Chat/messages/0", "Chat room does not exist");
        await Refused(u1, "api/Chat/ReadMessage?chatRoomMessageCode=0", "Chat room does not exist");
    }

    [Fact]
    public async Task NotifyReachesTheJoinedRoomWithoutStoringAMessage()
    {
        var (e1, e2, u1, u2, _) = Pair();
        var room = await Room(u1, e1, e2);
        var (hub, received) = await Join(room);
        await using var connection = hub;
        var text = Api.Unique("note ");
        // The endpoint answers true and passes the text on to the hub clients in the room.
        Assert.True((await Api.Post("api/Chat/NotifyFlutterUsers", new { chatRoomCode = room, senderCode = e1, receiverEmployeeCode = e2, text })).GetBoolean());
        // The joined client receives the room, the sender and the text.
        Assert.Equal((room, e1, text), await received);
        // The sender stored the message already; the notice only passes it on.
        Assert.Empty(await History(u2, room));
    }

    [Fact]
    public async Task HubSendMessageStoresBroadcastsAndNotifiesTheErp()
    {
        var (e1, e2, u1, u2, arabicName) = Pair();
        var room = await Room(u1, e1, e2);
        var (hub, received) = await Join(room, "ar-EG");
        await using var connection = hub;
        Task SendMessage(string text) => hub.InvokeAsync("SendMessage", room, e1, text, ConnectionManager.BranchId, u1, "EG");

        // A stand-in for the ERP web side at ErpPublishURL, on a free loopback port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the system choose a free port. The probe is then stopped so the HttpListener
        // can take that port.
        probe.Start();
        var erpUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        using var erp = new HttpListener { Prefixes = { erpUrl + "/" } };
        erp.Start();
        // Waits for one request, reads its JSON body, and closes the response so the hub's post
        // completes.
        var posted = Task.Run(async () =>
        {
            var call = await erp.GetContextAsync();
            var body = JsonDocument.Parse(call.Request.InputStream).RootElement.Clone();
            call.Response.Close();
            return (call.Request.Url.AbsolutePath, body);
        });
        var configured = AppConfiguration.ErpPublishURL;
        // The setting is static and shared by every test, so its old value is put back in the
        // finally block.
        AppConfiguration.ErpPublishURL = erpUrl;
        try
        {
            var text = Api.Unique("hub ");
            await SendMessage(text);
            // The hub broadcasts the message to the room it was sent to.
            Assert.Equal((room, e1, text), await received);
            // The message is stored, and the partner sees it in the room's history.
            Assert.Equal([text], await History(u2, room));
            // The single message e1 has in this room, whose code the ERP post must carry.
            var stored = DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString, "SELECT ChatRoomMessageCode FROM ChatRoomMessages WHERE ChatRoomCode = @R AND SenderCode = @S",
                new() { { "R", room }, { "S", e1 } }).Single();
            // The ERP hears of the stored message: its room, receiver, sender (named in the caller's language), text and code.
            var (path, body) = await posted.WaitAsync(TimeSpan.FromSeconds(5));
            // The hub posts to this path under ErpPublishURL.
            Assert.Equal("/Personal/ChatNotify/NotifyWebUsers", path);
            Assert.Equal((room, e2, e1, arabicName, text, stored), (body.GetProperty("roomId").GetInt32(), body.GetProperty("receiverEmployeeCode").GetInt32(), body.GetProperty("senderId").GetInt32(),
                body.GetProperty("senderName").GetString(), body.GetProperty("message").GetString(), body.GetProperty("chatRoomMessageCode").GetInt32()));

            // With nothing listening there the hub rethrows to the caller; the message is stored all the same.
            erp.Stop();
            // The listener is stopped before the second send.
            await Assert.ThrowsAsync<HubException>(() => SendMessage("late"));
            // Both messages are stored, in the order they were sent.
            Assert.Equal([text, "late"], await History(u2, room));
        }
        finally { AppConfiguration.ErpPublishURL = configured; }
    }
}
