/*
 * Shape of a Serilog configuration section: minimum levels with overrides for Microsoft and
 * System, a list of enricher names, and a list of sinks with their arguments.
 */
namespace Solvemex.MS.Common.Models
{
    public class SerilogSettings
    {
        public SerilogMinimumLevel? MinimumLevel { get; set; }
        public List<string>? Enrich { get; set; }
        public List<SerilogWriteTo>? WriteTo { get; set; }
    }

    public class SerilogMinimumLevel
    {
        /// <summary>
        /// Level names are plain strings defaulting to Information; nothing here checks them
        /// against Serilog's level names.
        /// </summary>
        public string Default { get; set; } = "Information";
        public SerilogMinimumLevelOverride? Override { get; set; }
    }

    public class SerilogMinimumLevelOverride
    {
        /// <summary>
        /// Both overrides default to Warning, the same level AddLevelOverride sets in code.
        /// </summary>
        public string Microsoft { get; set; } = "Warning";
        public string System { get; set; } = "Warning";
    }

    public class SerilogWriteTo
    {
        public string? Name { get; set; }
        public SerilogWriteToArgs? Args { get; set; }
    }

    public class SerilogWriteToArgs
    {
        /// <summary>
        /// One argument set shared by all sinks, each using only some fields; serverUrl and apiKey
        /// match AddSeqExtension's parameters.
        /// </summary>
        public string? path { get; set; }
        public string? formatter { get; set; }
        public string? outputTemplate { get; set; }
        public string? serverUrl { get; set; }
        public string? apiKey { get; set; }
        public string? apiKeyRead { get; set; }
    }
}
