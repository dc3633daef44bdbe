using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Automation.Core.CommonFiles.Avatar;
using Automation.Core.TaskModel.WindowModel;
using Automation.ObjectAccessibility;
using Automation.ObjectModel;

namespace ZenviVioAccessBridge.Tests
{
    /// <summary>
    /// What the host has when it calls the bridge: a shown window with a few controls, its picture,
    /// an avatar file in a folder of its own, and a bridge on that file holding a window avatar
    /// of the form and an object avatar of its button.
    /// </summary>
    internal sealed class Scene : IDisposable
    {
        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "aab-" + Guid.NewGuid().ToString("N"));
        internal readonly Form Form = new Form { Text = "Order entry", ClientSize = new Size(320, 200), StartPosition = FormStartPosition.Manual };
        internal readonly AAOABTechnology Tech = new AAOABTechnology("AATECH_WIN32", "Windows");
        internal readonly AvatarFile File;
        internal readonly AvatarAccessBridge Bridge;
        internal readonly WindowStructure Window;
        internal readonly Bitmap Picture;
        internal readonly string WindowId, ObjectAvatarId, ObjectId;

        internal Scene()
        {
            Directory.CreateDirectory(Folder);
            Form.Controls.Add(new Button { Name = "okButton", Text = "OK", Location = new Point(20, 20), Size = new Size(80, 30), BackColor = Color.Red });
            Form.Controls.Add(new TextBox { Name = "nameBox", Text = "Ada", Location = new Point(20, 70), Size = new Size(150, 25) });
            ListBox colours = new ListBox { Name = "colours", Location = new Point(200, 20), Size = new Size(100, 80) };
            colours.Items.AddRange(new object[] { "Red", "Green" });
            Form.Controls.Add(colours);
            Form.Show();
            Application.DoEvents();
            Picture = new Bitmap(Form.ClientSize.Width, Form.ClientSize.Height);
            Form.DrawToBitmap(Picture, new Rectangle(Point.Empty, Form.ClientSize));
            Window = new WindowStructure { Title = Form.Text, Handle = Form.Handle, Location = Form.Location, WindowSize = Form.Size, WindowClass = "Form", WindowState = "Normal" };
            File = new AvatarFile { FilePath = Path.Combine(Folder, "avatars.xml") };
            Bridge = new AvatarAccessBridge(File);
            Bridge.CreateWindowAvatar(Window, Picture, Tech, true, out WindowId);
            Bridge.CreateObjectAvatar(Window, Picture, Read("OK"), Tech, true, out ObjectAvatarId, out ObjectId);
        }

        /// <summary>Reads the window's objects anew, as the host does, and answers the one named.</summary>
        internal AAObjectNode Read(string name)
        {
            AAObjectTree tree = new AAObjectTree();
            tree.Create(Form.Handle, AAOABTechnologyMode.BLINDPATTERN, Tech);
            return Find(tree.RootNode, name);
        }

        private static AAObjectNode Find(AAObjectNode node, string name)
        {
            return node.objNode.Name == name ? node : node.Children.Select(c => Find(c, name)).FirstOrDefault(n => n != null);
        }

        internal string LastErrorCode()
        {
            Bridge.GetAABLastError(out string text, out string code);
            return code;
        }

        internal string LastErrorText()
        {
            Bridge.GetAABLastError(out string text, out string code);
            return text;
        }

        public void Dispose()
        {
            Form.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
