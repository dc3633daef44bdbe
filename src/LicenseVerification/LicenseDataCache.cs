/*
 * Checks and loads license data by calling ValidateLicense under the shared LicenseLock, with
 * different trailing flags. HasLicenseData uses the return value, while LoadLicenseData reads the
 * static LicenseBytes afterward.
 */
using System;
using System.Text;
using System.Xml.XPath;


namespace LicenseVerification
{
    class LicenseDataCache
    {
        public static bool HasLicenseData(byte[] e)
        {
            lock (Licensing.EmbeddedLicenseProvider.LicenseLock)
            {
                // The caller's bytes are the tenth argument. Only the twelfth flag is set here,
                // whereas LoadLicenseData sets the thirteenth.
                if (new Licensing.EmbeddedLicenseProvider().ValidateLicense(null, System.Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554484)), null, true, false, false, false, ResourceStrings.FeatureGate.GetString(18006), ResourceStrings.FeatureGate.GetString(18128), e, false, true, false) != null)
                    return true;
                return false;
            }
        }

        internal static byte[] LicenseBytes = new byte[0];

        public static byte[] LoadLicenseData(byte[] e)
        {
            // Reset to empty first, so an empty array is returned if the call leaves the field
            // unset.
            LicenseBytes = new byte[0];
            lock (Licensing.EmbeddedLicenseProvider.LicenseLock)
            {
                new Licensing.EmbeddedLicenseProvider().ValidateLicense(null, System.Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554484)), null, true, false, false, false, ResourceStrings.FeatureGate.GetString(18006), ResourceStrings.FeatureGate.GetString(18128), e, false, false, true);
            }
            return LicenseBytes;
        }

        public static byte[] ComputeLicenseHash()
        {
            // MD5 over the UTF-16 little-endian bytes of a resource string, always giving 16
            // bytes.
            System.Security.Cryptography.MD5 e = new System.Security.Cryptography.MD5CryptoServiceProvider();
            return e.ComputeHash(System.Text.Encoding.Unicode.GetBytes(ResourceStrings.FeatureGate.GetString(17986)));
        }

        public LicenseDataCache()
        {
            Bootstrap.Initializer.Initialize();
        }

        static LicenseDataCache()
        {
            Bootstrap.Initializer.Initialize();
        }
    }
}
