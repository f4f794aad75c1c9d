/*
 * Plugin entry point whose constructor configures logging, initialises the plugin context and view
 * session, then starts the plugin with a stack for disposable subscriptions. Serilog events go to
 * an HTTP endpoint, to Sentry and, through IikoSink, to the host log. Dispose reverses this: it
 * stops the plugin, disposes subscriptions last-in first-out, shuts down the view session and
 * flushes Serilog. Start-up errors and most teardown errors are logged to the host log instead of
 * propagating.
 */
namespace Plugin {
    /// <summary>
    /// Main class of plugin.
    /// </summary>
    [global::Resto.Front.Api.Attributes.PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : global::Resto.Front.Api.IFrontPlugin, global::System.IDisposable {
        /// <summary>
        /// Passed to Plugin.Run to collect disposables; Dispose pops them, so the last one pushed
        /// is released first.
        /// </summary>
        private readonly global::System.Collections.Generic.Stack<global::System.IDisposable> subscriptions;
        
        public EntryPoint() {
            this.subscriptions = new global::System.Collections.Generic.Stack<global::System.IDisposable>();
            // Any exception is only logged, so the host still gets an instance; steps after the
            // failing one are skipped, e.g. if logger setup throws, Plugin.Run never runs.
            try {
                this.InitializeComponents();
                global::Awesome.Iiko.ViewSession.ViewSession.Initialize();
                global::SailPlayPlugin.Plugin.Run(this.subscriptions, "iiko-sailplay", "dev", "2.0.0.657380444");
            } catch (global::System.Exception ex) {
                global::Resto.Front.Api.PluginContext.Log.Error(ex.Message, ex);
            }
        }
        
        private void InitializeComponents() {
            InitializeLogger();
            global::SailPlayPlugin.PluginContext.Initialize();
        }
        
        private static void InitializeLogger() {
            // One logger with three sinks: HTTP to the log URL at minimum level Verbose, Sentry,
            // and IikoSink; every event is enriched with project, source, release version and
            // release type.
            global::Serilog.Log.Logger = global::Plugin.Extensions.LoggerSinkConfigurationExtensions.IikoSink(global::Serilog.SentrySinkExtensions.Sentry(global::Serilog.LoggerSinkConfigurationExtensions.Http(new global::Serilog.LoggerConfiguration().Enrich.WithProperty("ProjectName", "iiko-sailplay", false).Enrich.WithProperty("SourceName", "plugin", false).Enrich.WithProperty("ReleaseVersion", "2.0.0.657380444", false).Enrich.WithProperty("ReleaseType", "dev", false).WriteTo, "https://logs.example", default(global::System.Nullable<long>), default(global::System.Nullable<long>), new global::System.Nullable<int>(1000), default(global::System.Nullable<long>), default(global::System.Nullable<global::System.TimeSpan>), true, null, null, global::Serilog.Events.LogEventLevel.Verbose, null, null, null).WriteTo, ((global::System.Action<global::Sentry.Serilog.SentrySerilogOptions>) ((item) => {
                        item.Dsn = "YOUR_SENTRY_DSN";
                        item.SendDefaultPii = true;
                        item.StackTraceMode = global::Sentry.StackTraceMode.Enhanced;
                        item.Environment = "dev";
                        item.Release = "2.0.0.657380444";
                        // Sentry records breadcrumbs and events only from Warning up; the HTTP and
                        // host sinks are not limited by these settings.
                        item.MinimumBreadcrumbLevel = global::Serilog.Events.LogEventLevel.Warning;
                        item.MinimumEventLevel = global::Serilog.Events.LogEventLevel.Warning;
                        item.DefaultTags.Add("ProjectName", "iiko-sailplay");
                        item.DefaultTags.Add("SourceName", "plugin");
                        item.DefaultTags.Add("ReleaseVersion", "2.0.0.657380444");
                        item.DefaultTags.Add("ReleaseType", "dev");
                        // Adds host terminal and restaurant tags to the same DefaultTags
                        // dictionary, whose Add would throw on a repeated key.
                        AddIikoTags(item);
                    }))).WriteTo, null).CreateLogger();
        }
        
        private static void AddIikoTags(global::Sentry.Serilog.SentrySerilogOptions item) {
            var terminal = global::Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);
            var restaurant = global::Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }
        
        /// <summary>
        /// Release reference to plugin.
        /// </summary>
        public void Dispose() {
            // Stop runs before any subscription is disposed; InvalidComObjectException is ignored
            // silently, other exceptions are logged and teardown goes on.
            try {
                global::SailPlayPlugin.Plugin.Stop();
            } catch (global::System.Runtime.InteropServices.InvalidComObjectException) {
            } catch (global::System.Exception ex) {
                global::Resto.Front.Api.PluginContext.Log.Error(ex.Message, ex);
            }
            while (global::System.Linq.Enumerable.Any(this.subscriptions)) {
                try {
                    // Pop removes the item before Dispose, so one that throws is not retried and
                    // the loop still ends.
                    this.subscriptions.Pop().Dispose();
                } catch (global::System.Runtime.InteropServices.InvalidComObjectException) {
                } catch (global::System.Exception ex) {
                    global::Resto.Front.Api.PluginContext.Log.Error(ex.Message, ex);
                }
            }
            try {
                global::Awesome.Iiko.ViewSession.ViewSession.Shutdown();
            } catch (global::System.Exception ex) {
                global::Resto.Front.Api.PluginContext.Log.Error(ex.Message, ex);
            }
            // Flushes the HTTP and Sentry sinks before the final host log line; Serilog.Log writes
            // nowhere afterwards.
            global::Serilog.Log.CloseAndFlush();
            global::Resto.Front.Api.PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
