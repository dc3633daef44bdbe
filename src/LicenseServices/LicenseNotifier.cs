/*
 * One notifier per process that keeps the licence status it is told.
 */
using IntelliLock.Licensing;

namespace LicenseServices
{
    internal class LicenseNotifier
    {
        private static readonly LicenseNotifier Instance = new LicenseNotifier();

        internal LicenseStatus Status { get; private set; } = LicenseStatus.NotChecked;

        internal static LicenseNotifier GetInstance()
        {
            return Instance;
        }

        internal void NotifyStatusChanged(LicenseStatus status)
        {
            Status = status;
        }

        internal void NotifyStatusListeners(LicenseStatus status)
        {
            Status = status;
        }

        internal void NotifyStatusHandlers(LicenseStatus status)
        {
            Status = status;
        }
    }
}
