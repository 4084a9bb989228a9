/*
 * Checks the ActiveReportAuthorize filter end to end. An in-memory test server hosts a controller
 * with one guarded action, and the same request is sent with no token, with a Task product token,
 * and with an ActiveReport token.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Solvemex.MS.Common.Abstractions;
using Solvemex.MS.Common.Authorize.ActiveReport;

namespace Solvemex.MS.Common.Tests;

public class GuardedController : ControllerBase
{
    [HttpGet("/guarded")]
    [ActiveReportAuthorize]
    public string Get() => "action ran";
}

public class ActiveReportAuthorizeTests
{
    [Fact]
    public async Task OnlyAValidActiveReportTokenReachesTheAction()
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseTestServer();
        // The controller lives in the test assembly, which the host does not scan by itself, so it
        // is added as an application part.
        builder.Services.AddControllers().AddApplicationPart(typeof(GuardedController).Assembly);
        await using var app = builder.Build();
        app.MapControllers();
        await app.StartAsync();
        var client = app.GetTestClient();

        async Task<HttpResponseMessage> Call(string? token)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "/guarded");
            if (token is not null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return await client.SendAsync(request);
        }

        // A missing token and another product's token must be refused alike: 401 in the status
        // line and in the ApiResponseBase body, with exactly one fixed error text.
        foreach (var refused in new[] { null, ProductTokenTests.Products["Task"].Issue() })
        {
            var response = await Call(refused);
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            var body = await response.Content.ReadFromJsonAsync<ApiResponseBase>();
            Assert.Equal(HttpStatusCode.Unauthorized, body!.StatusCode);
            Assert.Equal(["Unauthorized to Perform this Operation"], body.Errors!);
        }

        // Only an ActiveReport token lets the action run, shown by its literal return text in the
        // body.
        var accepted = await Call(ProductTokenTests.Products["ActiveReport"].Issue());
        Assert.Equal(HttpStatusCode.OK, accepted.StatusCode);
        Assert.Equal("action ran", await accepted.Content.ReadAsStringAsync());
    }
}
