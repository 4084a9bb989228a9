/*
 * Checks the logging and telemetry extensions against real Serilog loggers and service containers.
 * An in-memory sink captures what survives the level override, the enrichment and the masking. A
 * local HTTP/2 endpoint posing as a gRPC receiver collects what the OTLP sink exports. Service
 * containers built from a single OtlpIngest value show when tracing and metrics get registered.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Solvemex.MS.Common.Extensions.OpenTelemetryExtensions;
using Solvemex.MS.Common.Extensions.SerilogExtensions;

namespace Solvemex.MS.Common.Tests;

public class LoggingAndTelemetryTests
{
    /// <summary>
    /// Keeps every emitted event in a list, so templates and properties can be inspected after the
    /// logger is disposed.
    /// </summary>
    private class CollectingSink : ILogEventSink
    {
        public List<LogEvent> Events { get; } = [];
        public void Emit(LogEvent logEvent) => Events.Add(logEvent);
    }

    [Fact]
    public void LoggerDropsMicrosoftInformationEnrichesAndMasksEmail()
    {
        var sink = new CollectingSink();
        // The logger is disposed before the asserts so that every event has reached the sink.
        using (var logger = new LoggerConfiguration()
                   .AddLevelOverride()
                   .AddLoggingEnrich(new Dictionary<string, string> { ["Service"] = "tests" }, maskSensitiveData: true)
                   .WriteTo.Sink(sink)
                   .CreateLogger())
        {
            // This logger's source context is under Microsoft, so the override is expected to drop
            // its Information event and keep its Warning.
            var microsoft = logger.ForContext(Constants.SourceContextPropertyName, "Microsoft.AspNetCore.Mvc");
            microsoft.Information("dropped");
            microsoft.Warning("kept");
            logger.Information("Mail sent to {Address}", "someone@example.com");
        }

        // Exactly two events pass, in the order they were written.
        Assert.Equal(["kept", "Mail sent to {Address}"], sink.Events.Select(e => e.MessageTemplate.Text));
        Assert.All(sink.Events, e => Assert.Equal("\"tests\"", e.Properties["Service"].ToString()));
        // The template keeps the {Address} placeholder, so masking is checked on the rendered
        // message, where the property value is substituted.
        Assert.DoesNotContain("someone@example.com", sink.Events[1].RenderMessage());
    }

    [Fact]
    public async Task OtlpSinkExportsEveryEventOfABurst()
    {
        // A cleartext HTTP/2 receiver on a free loopback port that keeps each gRPC export's bytes.
        var bodies = new List<byte[]>();
        var builder = WebApplication.CreateSlimBuilder();
        // Port 0 lets the system pick a free port, and Urls reads it back after start. Cleartext
        // HTTP/2 is what a plain http gRPC client speaks.
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 0, o => o.Protocols = HttpProtocols.Http2));
        await using var app = builder.Build();
        app.Run(async context =>
        {
            using var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            lock (bodies) bodies.Add(body.ToArray());
            context.Response.ContentType = "application/grpc";
            // Five zero bytes form an empty gRPC message: a compression flag plus a zero length.
            // Together with the status 0 trailer, every export looks successful.
            await context.Response.Body.WriteAsync(new byte[5]);
            context.Response.AppendTrailer("grpc-status", "0");
        });
        await app.StartAsync();
        var endPoint = app.Urls.Single();

        // Disposing the logger at the end of the using is expected to flush the batching sink, so
        // all fifty events are sent before the bodies are searched.
        using (var logger = new LoggerConfiguration().AddOpenTelemetryExtension(endPoint, "tests").CreateLogger())
            for (var i = 0; i < 50; i++)
                logger.Information("Event {Number}.", i);

        // The protobuf bytes are read as Latin-1, one character per byte, so the ASCII message
        // text can be matched. Distinct allows a batch to arrive twice.
        var numbers = bodies.SelectMany(b => Regex.Matches(Encoding.Latin1.GetString(b), @"Event (\d+)\.")).Select(m => m.Groups[1].Value);
        Assert.Equal(50, numbers.Distinct().Count());
    }

    /// <summary>
    /// Builds a container whose only configuration is OtlpIngest, so the tests see exactly what the
    /// extension registers for that one value.
    /// </summary>
    private static ServiceProvider BuildTelemetry(string? otlpIngest)
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["OtlpIngest"] = otlpIngest })
            .Build();
        var services = new ServiceCollection();
        services.AddOpenTelemetryExtension(configuration, "tests");
        return services.BuildServiceProvider();
    }

    [Fact]
    public void TelemetryIsRegisteredOnlyWithAnAbsoluteOtlpIngest()
    {
        // With no OtlpIngest, no tracer provider is registered at all.
        using (var none = BuildTelemetry(null))
            Assert.Null(none.GetService<TracerProvider>());

        using (var set = BuildTelemetry("http://127.0.0.1:4317"))
        {
            Assert.NotNull(set.GetService<TracerProvider>());
            Assert.NotNull(set.GetService<MeterProvider>());
        }

        // A value that is not a URI is not refused at registration. The UriFormatException
        // surfaces only when the provider is first resolved.
        using var bad = BuildTelemetry("not a uri");
        Assert.Throws<UriFormatException>(() => bad.GetService<TracerProvider>());
    }
}
