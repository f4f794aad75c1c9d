// Small replacement for the Sentry.Serilog package, which no registry here serves: a Serilog sink
// that hands events on to the Sentry SDK (package Sentry).
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    internal class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// The SDK is initialised at the first event, so that options it refuses are reported on
        /// Serilog's SelfLog instead of stopping the logger from being built.
        /// </summary>
        public void Emit(LogEvent logEvent)
        {
            if (_sdk == null)
            {
                _sdk = SentrySdk.Init(_options);
            }

            string message = logEvent.RenderMessage();
            SentryLevel level = ToSentryLevel(logEvent.Level);

            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)Enum.Parse(typeof(BreadcrumbLevel), level.ToString()));
            }
        }

        public void Dispose()
        {
            _sdk?.Dispose();
        }

        private static SentryLevel ToSentryLevel(LogEventLevel level)
        {
            switch (level)
            {
                case LogEventLevel.Fatal: return SentryLevel.Fatal;
                case LogEventLevel.Error: return SentryLevel.Error;
                case LogEventLevel.Warning: return SentryLevel.Warning;
                case LogEventLevel.Information: return SentryLevel.Info;
                default: return SentryLevel.Debug;
            }
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        /// <summary>
        /// Runs <paramref name="configure"/> at once and adds a sink from the lower of the two levels.
        /// </summary>
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            LogEventLevel minimum = options.MinimumBreadcrumbLevel < options.MinimumEventLevel ? options.MinimumBreadcrumbLevel : options.MinimumEventLevel;
            return loggerConfiguration.Sink(new SentrySink(options), minimum);
        }
    }
}
