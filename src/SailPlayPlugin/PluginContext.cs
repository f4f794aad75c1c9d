using Resto.Front.Api;

namespace SailPlayPlugin
{
    /// <summary>
    /// The host terminal and restaurant, read once at start-up for the integration.
    /// </summary>
    public static class PluginContext
    {
        public static Terminal Terminal { get; private set; }
        public static Restaurant Restaurant { get; private set; }

        public static void Initialize()
        {
            Terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
            Restaurant = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
        }
    }
}
