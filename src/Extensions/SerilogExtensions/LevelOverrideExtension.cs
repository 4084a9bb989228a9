/*
 * Sets per-source minimum levels so framework namespaces log only warnings and above, while a
 * source named Default logs from Information.
 */
using Serilog;
using Serilog.Events;
namespace Solvemex.MS.Common.Extensions.SerilogExtensions
{
    public static class LevelOverrideExtension
    {
        public static LoggerConfiguration AddLevelOverride(this LoggerConfiguration loggerConfiguration)
        {
            // Serilog applies the most specific matching source prefix, so the narrower EF Core
            // and ASP.NET Core entries sit beside the broad Microsoft entry. In Override,
            // "Default" is only a source context name, not the global minimum level.
            return loggerConfiguration.MinimumLevel.Override("Microsoft.EntityFrameworkCore.Database.Command", LogEventLevel.Warning)
                .MinimumLevel.Override("Microsoft.AspNetCore.Hosting.Diagnostics", LogEventLevel.Warning)
                .MinimumLevel.Override("Microsoft.AspNetCore.Routing.EndpointMiddleware", LogEventLevel.Warning)
                .MinimumLevel.Override("Microsoft.AspNetCore.StaticFiles", LogEventLevel.Warning)
                .MinimumLevel.Override("Default", LogEventLevel.Information)
                .MinimumLevel.Override("Microsoft", LogEventLevel.Warning)
                .MinimumLevel.Override("System", LogEventLevel.Warning);

        }
    }
}
