/*
 * Runs the plug-in against a fake host that serves as both its log and its operations and records
 * each log call as a line. The tests cover a normal load and unload, a start whose terminal lookup
 * throws, and IikoSink's level mapping and number formatting.
 */
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        private readonly Host _host = new Host();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test sets the static context to its
        /// own Host with an empty Lines list.
        /// </summary>
        public PluginTests()
        {
            PluginContext.Log = _host;
            PluginContext.Operations = _host;
        }

        [Fact]
        public void LoadAndUnloadReportToTheHostLog()
        {
            using (new Plugin.EntryPoint())
            {
                // The expected lines show that Serilog's static Log reaches the host log while the
                // entry point is alive, between the start and stop lines.
                Log.Warning("Order {Number} unpaid", 7);
            }

            Assert.Equal(new[]
            {
                "Info Integration iiko-sailplay 2.0.0.657380444 (dev) started on terminal Front 1, restaurant Cafe",
                "Warn Order 7 unpaid",
                "Info Integration stops",
                "Info Plugin stopped.",
            }, _host.Lines);
        }

        [Fact]
        public void FailingStartIsLoggedAndDisposeStillEnds()
        {
            _host.TerminalFailure = new InvalidOperationException("no terminal");

            // GetHostTerminal throws during construction. The expected lines show that the failure
            // is logged through Error with the exception, and Dispose still logs "Plugin
            // stopped.".
            new Plugin.EntryPoint().Dispose();

            Assert.Equal(new[] { "Error no terminal | no terminal", "Info Plugin stopped." }, _host.Lines);
        }

        [Fact]
        public void IikoSinkMapsLevelsAndUsesTheFormatProvider()
        {
            var failure = new Exception("boom");
            // The de-DE format provider uses a comma as the decimal separator, so 1.5 renders as
            // "1,5". Fatal is written as Error because ILog has no Fatal method, and " | " plus
            // the exception message is added only when an exception is attached.
            using (var logger = new LoggerConfiguration().WriteTo.IikoSink(new CultureInfo("de-DE")).CreateLogger())
            {
                logger.Error(failure, "Sum {Sum}", 1.5);
                logger.Error("Plain error");
                logger.Fatal(failure, "Fatal");
                logger.Warning("Careful");
                logger.Information("Hello");
            }

            Assert.Equal(new[]
            {
                "Error Sum 1,5 | boom",
                "Error Plain error",
                "Error Fatal | boom",
                "Warn Careful",
                "Info Hello",
            }, _host.Lines);
        }

        // The host's part, past its licence check: its log and operations.
        private class Host : ILog, IOperations
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Null by default, so GetHostTerminal returns a terminal named "Front 1" unless a test
            /// sets this.
            /// </summary>
            public Exception TerminalFailure;

            public void Error(string message) => Lines.Add("Error " + message);
            public void Error(string message, Exception exception) => Lines.Add("Error " + message + " | " + exception.Message);
            public void Info(string message) => Lines.Add("Info " + message);
            public void Warn(string message) => Lines.Add("Warn " + message);

            public Terminal GetHostTerminal()
            {
                if (TerminalFailure != null)
                {
                    throw TerminalFailure;
                }
                return new Terminal(Guid.NewGuid(), "Front 1");
            }

            public Restaurant GetHostRestaurant() => new Restaurant("Cafe", "D-01");
        }
    }
}
