// Stand-in for the view library that no registry serves: the plug-in only starts and stops it.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
