/*
 * Shows licensing messages and deactivates, activates or reactivates a license, each by calling
 * ValidateLicense on a new EmbeddedLicenseProvider with different arguments. Every provider call
 * runs under the shared LicenseLock, so these operations never overlap. Deactivation and
 * activation read back the static ActivationResult after the call, and each state-changing method
 * broadcasts a status on the notifier's three channels. Both constructors run
 * Bootstrap.Initializer.Initialize.
 */
using Automation.Core;
using System;
using System.Text;

namespace LicenseActivation
{
    class LicenseActivator
    {
        /// <summary>
        /// Shows a resource-table message and returns false, so a caller can return this result
        /// directly from a failed check.
        /// </summary>
        public static bool ShowUnlicensedMessage()
        {
            Licensing.EmbeddedLicenseProvider.ShowMessage(ResourceStrings.FeatureGate.GetString(17722));
            return false;
        }

        public static bool ShowInvalidMessage()
        {
            Licensing.EmbeddedLicenseProvider.ShowMessage(ResourceStrings.FeatureGate.GetString(17854));
            return false;
        }

        /// <summary>
        /// Shared result text, cleared and read back only while LicenseLock is held.
        /// </summary>
        internal static string ActivationResult = "";

        public static string DeactivateLicense()
        {
            lock (Licensing.EmbeddedLicenseProvider.LicenseLock)
            {
                // Cleared first so that a value left by an earlier call is not returned.
                ActivationResult = "";
                new Licensing.EmbeddedLicenseProvider().ValidateLicense(null, System.Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554484)), null, true, false, true, false, ResourceStrings.FeatureGate.GetString(17886), ResourceStrings.FeatureGate.GetString(17916), null, false, false, false);
                // The status goes out on three channels in this order: changed, listeners,
                // handlers.
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusChanged(IntelliLock.Licensing.LicenseStatus.Deactivated);
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusListeners(IntelliLock.Licensing.LicenseStatus.Deactivated);
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusHandlers(IntelliLock.Licensing.LicenseStatus.Deactivated);
                return ActivationResult;
            }
        }

        public static string ActivateLicenseWithOptions(bool e, bool t, bool u, bool v, bool w, bool x)
        {
            lock (Licensing.EmbeddedLicenseProvider.LicenseLock)
            {
                ActivationResult = "";
                // Same call as deactivation, except the eighth argument is built from the six
                // flags by BuildActivationOptions.
                new Licensing.EmbeddedLicenseProvider().ValidateLicense(null, System.Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554484)), null, true, false, true, false, Licensing.EmbeddedLicenseProvider.BuildActivationOptions(e, t, u, v, w, x), ResourceStrings.FeatureGate.GetString(17946), null, false, false, false);
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusChanged(IntelliLock.Licensing.LicenseStatus.Deactivated);
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusListeners(IntelliLock.Licensing.LicenseStatus.Deactivated);
                LicenseServices.LicenseNotifier.GetInstance().NotifyStatusHandlers(IntelliLock.Licensing.LicenseStatus.Deactivated);
                return ActivationResult;
            }
        }

        public static bool ReactivateLicense(string e)
        {
            lock (Licensing.EmbeddedLicenseProvider.LicenseLock)
            {
                // A non-null result counts as success; the caller's string is the eighth argument,
                // and the sixth and seventh flags are swapped relative to deactivation.
                if (new Licensing.EmbeddedLicenseProvider().ValidateLicense(null, System.Type.GetTypeFromHandle(Licensing2.LicenseTypeHandle.ResolveTypeHandle(33554484)), null, true, false, false, true, e, ResourceStrings.FeatureGate.GetString(17976), null, false, false, false) != null)
                {
                    LicenseServices.LicenseNotifier.GetInstance().NotifyStatusChanged(IntelliLock.Licensing.LicenseStatus.Reactivated);
                    LicenseServices.LicenseNotifier.GetInstance().NotifyStatusListeners(IntelliLock.Licensing.LicenseStatus.Reactivated);
                    LicenseServices.LicenseNotifier.GetInstance().NotifyStatusHandlers(IntelliLock.Licensing.LicenseStatus.Reactivated);
                    return true;
                }
                else
                {
                    // Nothing is notified on failure.
                    return false;
                }
            }
        }

        public LicenseActivator()
        {
            Bootstrap.Initializer.Initialize();
        }

        /// <summary>
        /// The static constructor also initializes, so static calls trigger it before any instance
        /// exists.
        /// </summary>
        static LicenseActivator()
        {
            Bootstrap.Initializer.Initialize();
        }
    }
}
