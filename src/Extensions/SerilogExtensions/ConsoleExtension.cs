/*
 * Adds Serilog's console sink to a logger configuration and returns it so calls can chain.
 */
using Serilog;

namespace Solvemex.MS.Common.Extensions.SerilogExtensions
{
    public static class ConsoleExtension
    {
        public static LoggerConfiguration AddConsole(this LoggerConfiguration loggerConfiguration)
        {
            return loggerConfiguration.WriteTo.Console();
        }
    }
}
