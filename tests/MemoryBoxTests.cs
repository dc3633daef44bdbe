using Xunit;

namespace ZenviVioAccessBridge.Tests
{
    [Collection("Bridge")]
    public class MemoryBoxTests
    {
        // A remembered answer comes without the dialog; were it shown, Cancel would answer it.
        private static MemoryBoxResult Remembered(MemoryBox box)
        {
            using (Dialogs.Answer("btnCancel"))
                return box.ShowMemoryDialog();
        }

        [Fact]
        public void MemoryBoxAsksUntilYesToAllOrNoToAllAndThenRemembers()
        {
            using (MemoryBox box = new MemoryBox())
            {
                using (Dialogs.Answer("btnYes"))
                    Assert.Equal(MemoryBoxResult.Yes, box.ShowMemoryDialog("Overwrite the avatar?", "Confirm"));
                using (Dialogs.Answer("btnYesToAll"))
                    Assert.Equal(MemoryBoxResult.YesToAll, box.ShowMemoryDialog());
                Assert.Equal(MemoryBoxResult.Yes, Remembered(box));
            }
            using (MemoryBox box = new MemoryBox())
            {
                using (Dialogs.Answer("btnNoToAll"))
                    Assert.Equal(MemoryBoxResult.NoToAll, box.ShowMemoryDialog());
                Assert.Equal(MemoryBoxResult.No, Remembered(box));
            }
        }

        [Fact]
        public void MemoryBoxPutsItsButtonsBelowAMultiLineMessage()
        {
            using (MemoryBox box = new MemoryBox())
            {
                box.LabelText = "The avatar name is already in use.\nOverwrite it?\nYes overwrites,\nNo keeps both,\nCancel stops.";
                var label = box.Controls["lbl"];
                var buttons = box.Controls["okCancelFlowLayout"];
                Assert.True(buttons.Top >= label.Bottom, buttons.Top + " < " + label.Bottom);
                Assert.True(buttons.Bottom <= box.ClientSize.Height, buttons.Bottom + " > " + box.ClientSize.Height);
            }
        }
    }
}
