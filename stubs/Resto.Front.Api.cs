// Stand-in for the POS host's plug-in API, which no registry serves: only the members that the
// plug-in uses. The host (here example/ or a test) sets PluginContext.Log and .Operations.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin
    {
    }

    public interface ILog
    {
        void Error(string message);
        void Error(string message, Exception exception);
        void Info(string message);
        void Warn(string message);
    }

    public interface IOperations
    {
        Terminal GetHostTerminal();
        Restaurant GetHostRestaurant();
    }

    public class Terminal
    {
        public Terminal(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
    }

    public class Restaurant
    {
        public Restaurant(string name, string departmentCode)
        {
            Name = name;
            DepartmentCode = departmentCode;
        }

        public string Name { get; }
        public string DepartmentCode { get; }
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static IOperations Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Names the licence module that the host checks before it loads the plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}
