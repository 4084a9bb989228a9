/*
 * Registers OpenTelemetry tracing and metrics for a service when the "OtlpIngest" configuration
 * value is set, tagging all telemetry with the given service name. Traces cover outgoing HTTP,
 * ASP.NET Core requests and Entity Framework Core commands. Metrics cover HTTP, runtime, ASP.NET
 * Core, process and selected event counters. Both pipelines export to the same OTLP endpoint over
 * gRPC.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using OpenTelemetry.Exporter;
using OpenTelemetry.Instrumentation.AspNetCore;
using OpenTelemetry.Instrumentation.EntityFrameworkCore;
using OpenTelemetry.Instrumentation.EventCounters;
using OpenTelemetry.Instrumentation.Http;
using OpenTelemetry.Instrumentation.Process;
using OpenTelemetry.Instrumentation.Runtime;
using OpenTelemetry.Metrics;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using System;

namespace Solvemex.MS.Common.Extensions.OpenTelemetryExtensions
{
    public static class OpenTelemetryExtensions
    {
        public static  void AddOpenTelemetryExtension(this IServiceCollection services, IConfiguration configuration, string serviceName)
        {
            var otlpIngest = configuration.GetValue<string>("OtlpIngest");

            // A missing, empty or whitespace value skips registration entirely, so this method
            // adds no OpenTelemetry providers.
            if (!string.IsNullOrWhiteSpace(otlpIngest))
            {
                services.AddOpenTelemetry()
                    .ConfigureResource(resource => resource.AddService(serviceName))
                    .WithTracing(tracing => tracing
                        .AddHttpClientInstrumentation()
                        .AddAspNetCoreInstrumentation()
                        .AddEntityFrameworkCoreInstrumentation(x =>
                        {
                            // Records the SQL text of commands and stored procedure calls on the
                            // spans.
                            x.SetDbStatementForText = true;
                            x.SetDbStatementForStoredProcedure = true;
                        })
                        .AddOtlpExporter(otlpOptions =>
                        {
                            // new Uri requires an absolute URI, so a relative or malformed value
                            // throws UriFormatException when the exporter options are built.
                            otlpOptions.Endpoint = new Uri(otlpIngest);
                            otlpOptions.Protocol = OtlpExportProtocol.Grpc;
                        }))
                    .WithMetrics(metrics => metrics
                        .AddHttpClientInstrumentation()
                        .AddRuntimeInstrumentation()
                        .AddAspNetCoreInstrumentation()
                        .AddProcessInstrumentation()
                        .AddEventCountersInstrumentation(c =>
                        {
                            // Event counters are collected only from these named sources.
                            c.AddEventSources(
                                "Microsoft.AspNetCore.Hosting",
                                "Microsoft-AspNetCore-Server-Kestrel",
                                "System.Net.Http",
                                "System.Net.Sockets"
                            );
                        })
                        .AddOtlpExporter(otlpOptions =>
                        {
                            otlpOptions.Endpoint = new Uri(otlpIngest);
                            otlpOptions.Protocol = OtlpExportProtocol.Grpc;
                        }));
                
               
            }
        }
    }
}
