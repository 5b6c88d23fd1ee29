/*
 * Sends a GET to /WeatherForecast through the test app's client and asserts that exactly five
 * forecasts come back as JSON.
 */
using System.Net.Http.Json;
using Xunit;

namespace HR.Tests;

public class WeatherForecastTests
{
    [Fact]
    public async Task GetAnswersFiveForecasts()
    {
        var forecasts = await TestApp.Instance.Client.GetFromJsonAsync<List<API.HR.WeatherForecast>>("/WeatherForecast");
        Assert.Equal(5, forecasts.Count);
    }
}
