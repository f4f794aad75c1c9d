// Stand-in for the host's licence server, which can't be had here: it always refuses, as for a
// terminal that holds no licence for the module.
namespace Stubs
{
    public static class LicenseServer
    {
        public static bool IsLicensed(int moduleId)
        {
            return false;
        }
    }
}
