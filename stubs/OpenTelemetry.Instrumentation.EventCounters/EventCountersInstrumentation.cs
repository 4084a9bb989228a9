// Stand-in for the NuGet package OpenTelemetry.Instrumentation.EventCounters, which is not served
// here: only the members the library calls. An EventListener turns on the counters of the named
// EventSources, and each counter's latest value is published as an observable gauge named
// "<source>.<counter>" on this instrumentation's own Meter, which the builder is told to read.
using System.Collections.Concurrent;
using System.Diagnostics.Metrics;
using System.Diagnostics.Tracing;
using OpenTelemetry.Metrics;

namespace OpenTelemetry.Instrumentation.EventCounters;

public class EventCountersInstrumentationOptions
{
    internal HashSet<string> EventSourceNames { get; } = [];

    public void AddEventSources(params string[] names)
    {
        EventSourceNames.UnionWith(names);
    }
}

public static class EventCountersMeterProviderBuilderExtensions
{
    public static MeterProviderBuilder AddEventCountersInstrumentation(this MeterProviderBuilder builder,
        Action<EventCountersInstrumentationOptions> configure)
    {
        var options = new EventCountersInstrumentationOptions();
        configure(options);
        // The provider starts the listener when it is built and disposes it with itself.
        return builder.AddMeter(EventCountersListener.MeterName)
            .AddInstrumentation(() => new EventCountersListener(options.EventSourceNames));
    }
}

internal sealed class EventCountersListener : EventListener
{
    internal const string MeterName = "OpenTelemetry.Instrumentation.EventCounters";
    private readonly ConcurrentDictionary<string, double> values = new();
    private readonly Meter meter;
    private readonly HashSet<string>? sourceNames;

    public EventCountersListener(HashSet<string> sourceNames)
    {
        meter = new Meter(MeterName);
        this.sourceNames = sourceNames;
        // Sources created while the base constructor ran were skipped: sourceNames was not set yet.
        foreach (var source in EventSource.GetSources()) OnEventSourceCreated(source);
    }

    protected override void OnEventSourceCreated(EventSource source)
    {
        if (sourceNames?.Contains(source.Name) == true)
        {
            EnableEvents(source, EventLevel.LogAlways, EventKeywords.None,
                new Dictionary<string, string?> { ["EventCounterIntervalSec"] = "1" });
        }
    }

    protected override void OnEventWritten(EventWrittenEventArgs eventData)
    {
        if (eventData.EventName != "EventCounters" || eventData.Payload?[0] is not IDictionary<string, object> counter)
            return;
        var name = $"{eventData.EventSource.Name}.{counter["Name"]}";
        // Mean counters report "Mean"; incrementing counters report the change over the interval.
        var value = Convert.ToDouble(counter.TryGetValue("Increment", out var increment) ? increment : counter["Mean"]);
        if (values.TryAdd(name, value))
            meter.CreateObservableGauge(name, () => values[name]);
        else
            values[name] = value;
    }

    public override void Dispose()
    {
        base.Dispose();
        meter.Dispose();
    }
}
