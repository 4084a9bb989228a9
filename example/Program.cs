using Serilog;
using Solvemex.MS.Common.Extensions.OpenTelemetryExtensions;
using Solvemex.MS.Common.Extensions.SerilogExtensions;
using Solvemex.MS.Common.Models;

// A host service's part: it builds the logger and the telemetry with the library and serves one controller.
const string serviceName = "solvemex-example";
var builder = WebApplication.CreateBuilder(args);

var seq = builder.Configuration.GetSection("Serilog").Get<SerilogSettings>()!.WriteTo!.First(w => w.Name == "Seq").Args!;
builder.Logging.ClearProviders();
builder.Logging.AddSerilog(new LoggerConfiguration()
    .AddLevelOverride()
    .AddLoggingEnrich(new Dictionary<string, string> { ["Service"] = serviceName }, maskSensitiveData: true)
    .AddConsole()
    .AddSeqExtension(seq.serverUrl!, seq.apiKey!)
    .AddOpenTelemetryExtension(builder.Configuration["OtlpIngest"]!, serviceName)
    .CreateLogger(), dispose: true);
// The client IP, correlation ID and request header enrichers read the request through it.
builder.Services.AddHttpContextAccessor();
builder.Services.AddOpenTelemetryExtension(builder.Configuration, serviceName);
builder.Services.AddControllers();

var app = builder.Build();
app.MapControllers();
app.Run();
