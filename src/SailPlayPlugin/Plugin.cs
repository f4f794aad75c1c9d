/*
 * Logs the integration's start through Serilog's static Log, with its name, version, release type
 * and the host terminal and restaurant names, and later its stop.
 */
using Serilog;
using System;
using System.Collections.Generic;

namespace SailPlayPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
        {
            // The terminal and restaurant come from PluginContext, so PluginContext.Initialize
            // must run before Run. The :l format writes strings without quotes.
            Log.Information("Integration {ProjectName:l} {ReleaseVersion:l} ({ReleaseType:l}) started on terminal {TerminalName:l}, restaurant {RestaurantName:l}",
                projectName, releaseVersion, releaseType, PluginContext.Terminal.Name, PluginContext.Restaurant.Name);
        }

        public static void Stop()
        {
            Log.Information("Integration stops");
        }
    }
}
