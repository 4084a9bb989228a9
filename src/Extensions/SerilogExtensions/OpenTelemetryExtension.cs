/*
 * Adds an OTLP sink that ships log events over gRPC to the given endpoint, tagged with the service
 * name and three constant resource attributes.
 */
using Serilog;
using Serilog.Events;
using Serilog.Sinks.OpenTelemetry;

namespace Solvemex.MS.Common.Extensions.SerilogExtensions
{
    public static class OpenTelemetryExtension
    {
        public static LoggerConfiguration AddOpenTelemetryExtension(this LoggerConfiguration loggerConfiguration, string endPoint, string serviceName)
        {
            return loggerConfiguration.WriteTo.OpenTelemetry(options =>
            {
                options.Endpoint = endPoint;
                options.Protocol = OtlpProtocol.Grpc;
                // With no activity header propagator, the exporter's own HTTP calls do not carry
                // trace-context headers.
                options.HttpMessageHandler = new SocketsHttpHandler
                {
                    ActivityHeadersPropagator = null
                };
                // Each record carries the message template text and its MD5 hash plus the trace
                // and span ids, so logs can be grouped by template and joined to traces.
                options.IncludedData = IncludedData.MessageTemplateTextAttribute
                    | IncludedData.MessageTemplateMD5HashAttribute
                    | IncludedData.TraceIdField
                    | IncludedData.SpanIdField;
                // service.name identifies the sender; the other three entries are fixed values
                // sent with every batch.
                options.ResourceAttributes = new Dictionary<string, object>
                {
                    ["service.name"] = serviceName,
                    ["index"] = 10,
                    ["flag"] = true,
                    ["pi"] = 3.14
                };
                // At most 700 events per batch, sent every second; up to 100,000 events wait in the queue.
                options.BatchingOptions.BatchSizeLimit = 700;
                options.BatchingOptions.BufferingTimeLimit = TimeSpan.FromSeconds(1);
                options.BatchingOptions.QueueLimit = 100000;
            });
        }
    }
}
