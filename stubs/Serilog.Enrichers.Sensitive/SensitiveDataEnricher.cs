// Stand-in for the NuGet package Serilog.Enrichers.Sensitive, which is not served here: only the
// members the library calls. The enricher replaces every e-mail address in an event's string
// property values with a mask, so an address logged with masking on never reaches a sink.
using System.Text.RegularExpressions;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog.Enrichers.Sensitive;

public class SensitiveDataEnricherOptions
{
}

public static class SensitiveDataEnricherExtensions
{
    public static LoggerConfiguration WithSensitiveDataMasking(this LoggerEnrichmentConfiguration enrich, SensitiveDataEnricherOptions options)
    {
        return enrich.With(new SensitiveDataEnricher());
    }
}

internal class SensitiveDataEnricher : ILogEventEnricher
{
    private const string Mask = "***MASKED***";
    private static readonly Regex Email = new(@"[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]{2,}");

    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        foreach (var property in logEvent.Properties.ToList())
        {
            logEvent.AddOrUpdateProperty(new LogEventProperty(property.Key, MaskValue(property.Value)));
        }
    }

    private static LogEventPropertyValue MaskValue(LogEventPropertyValue value) => value switch
    {
        ScalarValue { Value: string text } => new ScalarValue(Email.Replace(text, Mask)),
        SequenceValue sequence => new SequenceValue(sequence.Elements.Select(MaskValue)),
        StructureValue structure => new StructureValue(
            structure.Properties.Select(p => new LogEventProperty(p.Name, MaskValue(p.Value))), structure.TypeTag),
        _ => value
    };
}
