/*
 * Attaches a fixed set of Serilog enrichers to a logger configuration: log context, machine,
 * process, thread, client IP, correlation id and two request headers. It can add sensitive-data
 * masking, then stamps each dictionary entry as a constant property. Each step reassigns the
 * configuration, so the chain continues from the latest result.
 */
using Serilog;
using Serilog.Enrichers.Sensitive;
namespace Solvemex.MS.Common.Extensions.SerilogExtensions
{
    public static class EnrichExtension
    {
        public static LoggerConfiguration AddLoggingEnrich(this LoggerConfiguration loggerConfiguration, Dictionary<string, string> customProperties = null!, bool maskSensitiveData = false)
        {
            var enrichedLoggerConfiguration = loggerConfiguration.Enrich.FromLogContext()
                .Enrich.WithMachineName()
                .Enrich.WithProcessId()
                .Enrich.WithProcessName()
                .Enrich.WithThreadId()
                .Enrich.WithThreadName()
                .Enrich.WithClientIp()
                .Enrich.WithCorrelationId()
                .Enrich.WithRequestHeader("x-forwarded-for")
                .Enrich.WithRequestHeader("User-Agent");

            if (maskSensitiveData)
            {
                // Default options are passed, so masking follows the enricher's default settings.
                enrichedLoggerConfiguration = enrichedLoggerConfiguration.Enrich.WithSensitiveDataMasking(new SensitiveDataEnricherOptions());

            }

            if (customProperties is not null)
            {
                // A null dictionary skips this step and an empty one adds nothing; keys come from
                // the dictionary itself, so TryGetValue finds each one.
                foreach (var key in customProperties.Keys)
                {
                    if (customProperties.TryGetValue(key, out var value))
                    {
                        enrichedLoggerConfiguration = enrichedLoggerConfiguration.Enrich.WithProperty(key, value);
                    }
                }
            }

            return enrichedLoggerConfiguration;
        }
    }
}
