// Stand-in for a Seq server and an OpenTelemetry collector, which cannot be had here. On loopback
// only, it takes what Serilog.Sinks.Seq posts (HTTP/1.1) and the OTLP/gRPC exports of logs, traces
// and metrics (cleartext HTTP/2), and prints one line for each event, log record, span and metric
// it received. It stores nothing and answers as the senders expect.
using System.Net;
using System.Text.Json;
using Collector.Otlp;
using Grpc.Core;
using Microsoft.AspNetCore.Server.Kestrel.Core;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(kestrel =>
{
    kestrel.Listen(IPAddress.Loopback, builder.Configuration.GetValue<int>("SeqPort"), o => o.Protocols = HttpProtocols.Http1);
    kestrel.Listen(IPAddress.Loopback, builder.Configuration.GetValue<int>("OtlpGrpcPort"), o => o.Protocols = HttpProtocols.Http2);
});
builder.Services.AddGrpc();

var app = builder.Build();
// The Seq sink posts newline-delimited compact JSON events; properties are the keys without '@'.
app.MapPost("/api/events/raw", async (HttpRequest request) =>
{
    // The key is only read so it can be printed; any key, or none, is accepted. A Seq server that
    // requires API keys refuses such posts.
    var apiKey = request.Headers["X-Seq-ApiKey"].ToString();
    using var reader = new StreamReader(request.Body);
    while (await reader.ReadLineAsync() is { } line)
    {
        if (string.IsNullOrWhiteSpace(line)) continue;
        var logEvent = JsonDocument.Parse(line).RootElement;
        var level = logEvent.TryGetProperty("@l", out var l) ? l.GetString() : "Information";
        var text = (logEvent.TryGetProperty("@m", out var m) ? m : logEvent.GetProperty("@mt")).GetString();
        var properties = logEvent.EnumerateObject().Where(p => !p.Name.StartsWith('@')).Select(p => $"{p.Name}={p.Value.GetRawText()}");
        Console.WriteLine($"seq [{level}] {text} {{{string.Join(", ", properties)}}} api-key={apiKey}");
    }
    return Results.Json(new { MinimumLevelAccepted = (string?)null }, statusCode: StatusCodes.Status201Created);
});
app.MapGrpcService<LogsReceiver>();
app.MapGrpcService<TraceReceiver>();
app.MapGrpcService<MetricsReceiver>();
app.Run();

static class ResourceNames
{
    public static string? ServiceName(Resource? resource) =>
        resource?.Attributes.FirstOrDefault(a => a.Key == "service.name")?.Value?.StringValue;
}

class LogsReceiver : LogsService.LogsServiceBase
{
    public override Task<ExportLogsServiceResponse> Export(ExportLogsServiceRequest request, ServerCallContext context)
    {
        foreach (var resourceLogs in request.ResourceLogs)
            foreach (var record in resourceLogs.ScopeLogs.SelectMany(s => s.LogRecords))
                Console.WriteLine($"otlp log [{ResourceNames.ServiceName(resourceLogs.Resource)}] " +
                    $"{(record.SeverityText == "" ? record.SeverityNumber : record.SeverityText)} {record.Body?.StringValue}");
        return Task.FromResult(new ExportLogsServiceResponse());
    }
}

class TraceReceiver : TraceService.TraceServiceBase
{
    public override Task<ExportTraceServiceResponse> Export(ExportTraceServiceRequest request, ServerCallContext context)
    {
        foreach (var resourceSpans in request.ResourceSpans)
            foreach (var span in resourceSpans.ScopeSpans.SelectMany(s => s.Spans))
                Console.WriteLine($"otlp span [{ResourceNames.ServiceName(resourceSpans.Resource)}] {span.Name}");
        return Task.FromResult(new ExportTraceServiceResponse());
    }
}

class MetricsReceiver : MetricsService.MetricsServiceBase
{
    public override Task<ExportMetricsServiceResponse> Export(ExportMetricsServiceRequest request, ServerCallContext context)
    {
        foreach (var resourceMetrics in request.ResourceMetrics)
            foreach (var metric in resourceMetrics.ScopeMetrics.SelectMany(s => s.Metrics))
                Console.WriteLine($"otlp metric [{ResourceNames.ServiceName(resourceMetrics.Resource)}] {metric.Name}");
        return Task.FromResult(new ExportMetricsServiceResponse());
    }
}
