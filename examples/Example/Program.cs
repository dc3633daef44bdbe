using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Automation.Core.CommonFiles.Avatar;
using ZenviVioAccessBridge;

namespace Example
{
    /// <summary>
    /// Plays the host product's part: it makes an avatar file and an AvatarAccessBridge on it.
    /// The bridge's licence check refuses where no licence verifies, and this shows that refusal.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            AvatarFile avatarFile = new AvatarFile { FilePath = Path.Combine(Path.GetTempPath(), "example-avatars.xml") };

            // The licence message is a modal box; like a user, this host reads it and presses OK.
            Timer okButton = new Timer { Interval = 2000 };
            okButton.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Console.WriteLine("The licence message was shown; closing it.");
                    box.Close();
                }
            };
            okButton.Start();

            try
            {
                AvatarAccessBridge bridge = new AvatarAccessBridge(avatarFile);
                Console.WriteLine("The bridge was created on " + avatarFile.FilePath);
            }
            catch (TypeInitializationException e)
            {
                Console.WriteLine("The bridge refused: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            okButton.Dispose();
        }
    }
}
