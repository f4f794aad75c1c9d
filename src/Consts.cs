/*
 * Build-wide constants for the licence module id, logging endpoints, release identifiers and
 * names. The generated entry point repeats these values as literals instead of reading them here.
 */
namespace Plugin {
    public static class Consts {
        
        public const int PluginLicenseModuleId = 21016318;
        
        public const string SentryDsn = "YOUR_SENTRY_DSN";
        
        public const string ElkUrl = "https://logs.example";
        
        public const string ReleaseVersion = "2.0.0.657380444";
        
        public const string ReleaseType = "dev";
        
        public const string ProjectName = "iiko-sailplay";
        
        public const string SourceName = "plugin";
        
        public const string PluginName = "SailPlayPlugin";
    }
}
