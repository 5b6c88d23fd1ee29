using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace HR.Tests;

public class WeatherForecastTests
{
    [Fact]
    public async Task GetAnswersFiveForecasts()
    {
        using var factory = new WebApplicationFactory<Program>();
        var forecasts = await factory.CreateClient().GetFromJsonAsync<List<API.HR.WeatherForecast>>("/WeatherForecast");
        Assert.Equal(5, forecasts.Count);
    }
}
