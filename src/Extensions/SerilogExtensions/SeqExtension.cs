/*
 * Adds a Seq sink that posts events to the given server URL using the supplied API key, and
 * returns the configuration for chaining.
 */
using Serilog;

namespace Solvemex.MS.Common.Extensions.SerilogExtensions
{
    public static class SeqExtension
    {
        public static LoggerConfiguration AddSeqExtension(this LoggerConfiguration loggerConfiguration, string serverUrl, string apiKey)
        {
            return loggerConfiguration.WriteTo.Seq(serverUrl: serverUrl, apiKey: apiKey);
        }
    }
}
