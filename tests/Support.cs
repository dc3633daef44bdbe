using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenviVioAccessBridge.Tests
{
    /// <summary>
    /// The bridge's jobs are tested behind the licence check: before any test touches the bridge,
    /// the provider's flag that a validation is under way is set, so LicenseManager gets the empty
    /// licence the provider hands out meanwhile.
    /// </summary>
    public class BehindLicence
    {
        public BehindLicence()
        {
            SetValidating(true);
        }

        internal static void SetValidating(bool value)
        {
            typeof(Licensing.EmbeddedLicenseProvider).GetField("isCacheLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }
    }

    [CollectionDefinition("Bridge")]
    public class BridgeCollection : ICollectionFixture<BehindLicence>
    {
    }

    internal static class Dialogs
    {
        /// <summary>
        /// Answers the next modal dialog of this thread as a user would: presses the named
        /// button, or closes a dialog that has none.
        /// </summary>
        internal static Timer Answer(string buttonName)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Dispose();
                Button button = dialog.Controls.Find(buttonName, true).OfType<Button>().FirstOrDefault();
                if (button != null) button.PerformClick(); else dialog.Close();
            };
            timer.Start();
            return timer;
        }
    }
}
