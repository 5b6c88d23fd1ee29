using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Xunit;

namespace HR.Tests;

/// <summary>
/// Calls the API as a client would and checks the status; the answer comes back as JSON
/// (a plain-text answer, such as an error message, comes back as a JSON string).
/// </summary>
public static class Api
{
    public static async Task<JsonElement> Send(HttpMethod method, string url, object body = null, HttpStatusCode expect = HttpStatusCode.OK)
    {
        var response = await TestApp.Instance.Client.SendAsync(new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) });
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == expect, $"{method} {url}: {(int)response.StatusCode} {text}");
        try { return JsonDocument.Parse(text).RootElement.Clone(); }
        catch (JsonException) { return JsonSerializer.SerializeToElement(text); }
    }

    public static Task<JsonElement> Get(string url, HttpStatusCode expect = HttpStatusCode.OK) => Send(HttpMethod.Get, url, null, expect);
    public static Task<JsonElement> Post(string url, object body, HttpStatusCode expect = HttpStatusCode.OK) => Send(HttpMethod.Post, url, body, expect);
    public static Task<JsonElement> Put(string url, object body, HttpStatusCode expect = HttpStatusCode.OK) => Send(HttpMethod.Put, url, body, expect);
    public static Task<JsonElement> Delete(string url, HttpStatusCode expect = HttpStatusCode.OK) => Send(HttpMethod.Delete, url, null, expect);

    /// <summary>A quick-search body for the paged search endpoints.</summary>
    public static object QuickSearch(string text) => new { isQuickSearch = true, srchQuickSearch = text, pagingRequest = new { pageNumber = 1, pageSize = 20 } };

    /// <summary>Text unique to this run, so tests sharing one database do not see each other's rows.</summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    public const string NotFound = "The requested data does not exist";
}
