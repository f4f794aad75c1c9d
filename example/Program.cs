// Does the POS host's part: checks the licence, hands in the host log and operations, then loads
// the plug-in and unloads it on Enter.
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Stubs;
using System;
using System.Reflection;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The id is read from the attribute on the entry-point class. GetCustomAttribute
            // returns null when the class has none, and reading ModuleId then throws.
            int moduleId = typeof(Plugin.EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
            // LicenseServer.IsLicensed, as shown, returns false for every id, so Main prints this
            // message and returns before any plug-in code runs.
            if (!LicenseServer.IsLicensed(moduleId))
            {
                Console.WriteLine($"Module {moduleId} is not licensed; the plug-in is not loaded.");
                return;
            }

            // The plug-in reaches the log and operations through Resto.Front.Api.PluginContext, so
            // both are set before the entry point is constructed.
            PluginContext.Log = new ConsoleLog();
            PluginContext.Operations = new CommandLineOperations(args);
            using (new Plugin.EntryPoint())
            {
                Console.WriteLine("Plug-in loaded; press Enter to unload it.");
                Console.ReadLine();
            }
        }
    }

    public class ConsoleLog : ILog
    {
        public void Error(string message) => Console.WriteLine("ERROR " + message);
        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
        public void Info(string message) => Console.WriteLine("INFO " + message);
        public void Warn(string message) => Console.WriteLine("WARN " + message);
    }

    public class CommandLineOperations : IOperations
    {
        private readonly Terminal _terminal;
        private readonly Restaurant _restaurant;

        /// <summary>
        /// Expects terminal name, restaurant name and department code, in that order, e.g. "Front
        /// 1" Cafe D-01. With fewer than three arguments this throws IndexOutOfRangeException, and
        /// the terminal gets a new id on each run.
        /// </summary>
        public CommandLineOperations(string[] args)
        {
            _terminal = new Terminal(Guid.NewGuid(), args[0]);
            _restaurant = new Restaurant(args[1], args[2]);
        }

        public Terminal GetHostTerminal() => _terminal;
        public Restaurant GetHostRestaurant() => _restaurant;
    }
}
