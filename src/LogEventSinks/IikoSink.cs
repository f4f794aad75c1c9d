using Serilog.Core;
using Serilog.Events;
using System;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;
        
        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        /// <summary>
        /// Error and Fatal become Error, with the exception where there is one; Information
        /// becomes Info; Warning, Debug and Verbose become Warn, without the exception.
        /// </summary>
        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage(_formatProvider);

            if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
            {
                Resto.Front.Api.PluginContext.Log.Error(message, logEvent.Exception);
                return;
            }

            if (logEvent.Level >= LogEventLevel.Error)
            {
                Resto.Front.Api.PluginContext.Log.Error(message);
                return;
            }

            if (logEvent.Level == LogEventLevel.Information)
            {
                Resto.Front.Api.PluginContext.Log.Info(message);
                return;
            }

            Resto.Front.Api.PluginContext.Log.Warn(message);
        }
    }
}
