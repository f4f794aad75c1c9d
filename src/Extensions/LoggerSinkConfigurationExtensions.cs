/*
 * Lets a Serilog sink configuration route events to the host plugin log through IikoSink.
 */
using System;
using Serilog;
using Serilog.Configuration;
using Plugin.LogEventSinks;

namespace Plugin.Extensions
{
   public static class LoggerSinkConfigurationExtensions
   {
      public static LoggerConfiguration IikoSink(
         this LoggerSinkConfiguration loggerConfiguration,
         IFormatProvider formatProvider = null)
      {
         // Returns the configuration, so further sinks can be chained.
         return loggerConfiguration.Sink(new IikoSink(formatProvider));
      }
   }
}
