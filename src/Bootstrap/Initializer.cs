/*
 * Start-up work that the licensing classes and CommonMethods call first: the shared lock objects
 * of EmbeddedLicenseProvider are set here once, and later calls do nothing.
 */
namespace Bootstrap
{
    internal static class Initializer
    {
        private static readonly object InitLock = new object();

        internal static void Initialize()
        {
            lock (InitLock)
            {
                if (Licensing.EmbeddedLicenseProvider.LicenseLock == null)
                    Licensing.EmbeddedLicenseProvider.LicenseLock = new object();
                if (Licensing.EmbeddedLicenseProvider.CachedInstance == null)
                    Licensing.EmbeddedLicenseProvider.CachedInstance = new object();
            }
        }
    }
}
