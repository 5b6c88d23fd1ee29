using System.Net;
using System.Text.Json;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// One lookup screen's job through the API: create two items, read them back in the list and
/// by id, edit one (which keeps its creation stamp), find it by quick search, delete it, and get
/// the not-found answer for its id. Answers the edited item as read back.
/// </summary>
public static class LookupJob
{
    public static async Task<JsonElement> Run(string controller, string key, string searchRoute, Func<string, object> item)
    {
        var names = new[] { Api.Unique("A"), Api.Unique("B") };
        var ids = new List<string>();
        foreach (var name in names)
            ids.Add((await Api.Post($"api/{controller}", item(name))).GetProperty(key).ToString());
        var url = $"api/{controller}/{ids[0]}";

        var listed = (await Api.Get($"api/{controller}")).EnumerateArray().Select(Name).ToList();
        Assert.Contains(names[0], listed);
        Assert.Contains(names[1], listed);
        Assert.Equal(names[0], Name(await Api.Get(url)));

        var edited = Api.Unique("E");
        await Api.Put(url, item(edited));
        var got = await Api.Get(url);
        Assert.Equal(edited, Name(got));
        if (got.TryGetProperty("audit", out var audit))
            Assert.NotEqual(default, audit.GetProperty("creationDate").GetDateTime());
        var found = await Api.Post($"api/{controller}/{searchRoute}", Api.QuickSearch(edited));
        Assert.Equal([edited], found.GetProperty("items").EnumerateArray().Select(Name));

        await Api.Delete(url);
        Assert.Equal(Api.NotFound, (await Api.Get(url, HttpStatusCode.BadRequest)).GetString());
        return got;
    }

    static string Name(JsonElement row) => row.GetProperty("name").GetString();
}
