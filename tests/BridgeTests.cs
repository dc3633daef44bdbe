using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Automation.Core.CommonFiles.Avatar;
using Automation.ObjectAccessibility;
using Automation.ObjectModel;
using Xunit;

namespace ZenviVioAccessBridge.Tests
{
    [Collection("Bridge")]
    public class BridgeTests
    {
        private static string Id(ObjectNode node) => node.Attributes[AAOABObjectPropertyName.ID.ToString()];

        private static ObjectNode Child(Avatar avatar, string description) =>
            avatar.RootNode.ChildObjects.Single(c => c.Attributes[AAOABObjectPropertyName.Description.ToString()] == description);

        [Fact]
        public void AWindowAvatarHoldsTheFormsControlsAsItsObjectTree()
        {
            using (Scene scene = new Scene())
            {
                Avatar avatar = scene.Bridge.GetAvatarFromID(scene.WindowId);
                Assert.Equal(Avatar.AvatarTypes.Window, avatar.Type);
                Assert.Equal("Order entry", avatar.RootNode.Attributes[AAOABObjectPropertyName.Description.ToString()]);
                Assert.Equal(new[] { "OK", "nameBox", "colours" }, avatar.RootNode.ChildObjects.Select(c => c.Attributes[AAOABObjectPropertyName.Description.ToString()]));
                Assert.Equal("Ada", Child(avatar, "nameBox").Attributes[AAOABObjectPropertyName.Value.ToString()]);
                Assert.True(scene.Bridge.IsAvatarPresent(scene.WindowId));
                Assert.True(scene.Bridge.IsAvatarPresent("Order entry", Avatar.AvatarTypes.Window));
                Assert.False(scene.Bridge.IsAvatarPresent("Order entry", Avatar.AvatarTypes.Window, scene.WindowId));
                Assert.Equal("Order entry", scene.Bridge.GetAvatarWindowDetails(scene.WindowId).Title);
            }
        }

        [Fact]
        public void AnObjectAvatarIsFoundAgainFromTheWindowsObjects()
        {
            using (Scene scene = new Scene())
            {
                Assert.NotEqual("", scene.ObjectId);
                Assert.True(scene.Bridge.IsObjectAvatarPresent(scene.Read("OK"), out AvatarCmdSaveInfo found));
                Assert.Equal(scene.ObjectAvatarId, found.avatarId);
                Assert.Equal(scene.ObjectId, found.objectId);
                Assert.True(scene.Bridge.IsObjectAvatarPresent(scene.Window, scene.Read("OK"), out found));
                Assert.Equal(scene.ObjectId, found.objectId);

                // Another control, or the same control in another window, is no object avatar.
                Assert.False(scene.Bridge.IsObjectAvatarPresent(scene.Read("nameBox"), out found));
                Assert.Equal("AAB003", scene.LastErrorCode());
                Assert.False(scene.Bridge.IsObjectAvatarPresent(new Automation.Core.TaskModel.WindowModel.WindowStructure { Title = "Other" }, scene.Read("OK"), out found));
                Assert.False(scene.Bridge.IsObjectAvatarPresent(scene.Read("OK"), out found, scene.ObjectAvatarId));

                // Below an object avatar's root an object is found too, but not once it stands at another index among its siblings.
                scene.Bridge.CreateObjectAvatar(scene.Window, scene.Picture, scene.Read("Order entry"), scene.Tech, true, out string formAvatarId, out string formId);
                scene.Bridge.UpdateObjectAvatar(scene.Window, scene.Picture, scene.Read("Order entry"), scene.Tech, formAvatarId);
                Assert.True(scene.Bridge.IsObjectAvatarPresent(scene.Read("nameBox"), out found));
                Assert.Equal(formAvatarId, found.avatarId);
                scene.Form.Controls.SetChildIndex(scene.Form.Controls["nameBox"], 0);
                Assert.False(scene.Bridge.IsObjectAvatarPresent(scene.Read("nameBox"), out found));
            }
        }

        [Fact]
        public void AListsObjectAvatarHoldsItsItems()
        {
            using (Scene scene = new Scene())
            {
                Avatar avatar = scene.Bridge.CreateObjectAvatar(scene.Window, scene.Picture, scene.Read("colours"), scene.Tech, false, out string avatarId, out string objectId);
                Assert.Equal("Order entry/colours", avatar.Name);
                Assert.Equal(new[] { "Red", "Green" }, avatar.RootNode.ChildObjects.Select(c => c.Attributes[AAOABObjectPropertyName.AAOPROPERTY_NAME.ToString()]));
                Assert.False(scene.Bridge.IsAvatarPresent(avatarId));
                Assert.True(scene.Bridge.AddAvatarToFile(avatar));
                Assert.True(scene.Bridge.IsAvatarPresent(avatarId));
            }
        }

        [Fact]
        public void IdsLeadToNodesAndNodesBackToIds()
        {
            using (Scene scene = new Scene())
            {
                Assert.Equal("OK", scene.Bridge.GetAAObjectNodeFromObjectID(scene.ObjectAvatarId, scene.ObjectId).objNode.Name);
                AAObject button = scene.Bridge.GetAAObjectFromObjectID(scene.ObjectAvatarId, scene.ObjectId);
                Assert.Equal(new Rectangle(20, 20, 80, 30), new Rectangle(button.Left, button.Top, button.Width, button.Height));
                Assert.Equal(scene.ObjectId, scene.Bridge.GetObjectIDFromAAObjectNode(scene.ObjectAvatarId, scene.Read("OK")));
                Assert.Equal(scene.ObjectId, scene.Bridge.GetObjectIDAndAAObjectNodeFromAAObjectNode(scene.ObjectAvatarId, scene.Read("OK"), out AAObjectNode node));
                Assert.Equal("OK", node.objNode.Name);

                // In a window avatar a nested object is found below the root, with the window as its parent.
                Avatar window = scene.Bridge.GetAvatarFromID(scene.WindowId);
                AAObjectNode text = scene.Bridge.GetAAObjectNodeFromObjectID(window, Id(Child(window, "nameBox")));
                Assert.Equal("nameBox", text.objNode.Name);
                Assert.Equal("Order entry", text.objParent.Name);
                Assert.Equal("Order entry", scene.Bridge.GetFirstChildFromAvatar(scene.WindowId).objNode.Name);
                Assert.Equal(Id(Child(window, "colours")), scene.Bridge.GetObjectIDFromAAObjectNode(scene.WindowId, scene.Read("colours")));
                Assert.Equal("", scene.Bridge.GetObjectIDFromAAObjectNode(scene.ObjectAvatarId, scene.Read("colours")));
            }
        }

        [Fact]
        public void EachLookUpOnOneAvatarStandsOnItsOwn()
        {
            using (Scene scene = new Scene())
            {
                // A look-up below the root, after the root was looked up, leaves the root as it was.
                Avatar window = scene.Bridge.GetAvatarFromID(scene.WindowId);
                ZenviVio zenviVio = new ZenviVio(window);
                Assert.Equal("Order entry", zenviVio.GetAvatarFirstChild().objNode.Name);
                Assert.Equal("nameBox", zenviVio.GetAAObjectNodeFromObjectID(Id(Child(window, "nameBox"))).objNode.Name);
                Assert.Equal("Order entry", window.RootNode.Attributes[AAOABObjectPropertyName.Description.ToString()]);
                Assert.Equal(3, window.RootNode.ChildObjects.Count);
                // An id or a point where nothing is finds nothing, whatever was found before.
                Assert.Null(zenviVio.GetAAObjectNodeFromObjectID("no such object"));
                ZenviVio button = new ZenviVio(scene.Bridge.GetAvatarFromID(scene.ObjectAvatarId));
                Assert.Equal("OK", button.GetAAObjectNodeListFromXY(30, 30, new Dictionary<string, string>()).objNode.Name);
                Assert.Null(button.GetAAObjectNodeListFromXY(150, 150, new Dictionary<string, string>()).objNode);
            }
        }

        [Fact]
        public void TheNodeAtAPointIsTheObjectThere()
        {
            using (Scene scene = new Scene())
            {
                AAObjectNode hit = scene.Bridge.GetAAObjectNodeFromXY(scene.ObjectAvatarId, 30, 30, out Dictionary<string, string> names);
                Assert.Equal("OK", hit.objNode.Name);
                Assert.Equal("OK Button", names[scene.ObjectId]);
                Assert.Null(scene.Bridge.GetAAObjectNodeFromXY(scene.ObjectAvatarId, 150, 150, out names).objNode);
                Assert.Empty(names);
                Assert.Equal("Order entry", scene.Bridge.GetAAObjectNodeFromXY(scene.WindowId, 150, 150, out names).objNode.Name);
            }
        }

        [Fact]
        public void AnObjectsImageIsCroppedFromTheAvatarsPicture()
        {
            using (Scene scene = new Scene())
            {
                Bitmap image = (Bitmap)scene.Bridge.GetObjectImageFromObjectID(scene.ObjectAvatarId, scene.ObjectId);
                Assert.Equal(new Size(80, 30), image.Size);
                Assert.Equal(scene.Picture.GetPixel(25, 25).ToArgb(), image.GetPixel(5, 5).ToArgb());
                Assert.Equal(scene.Picture.Size, scene.Bridge.GetObjectImageFromObjectID(scene.Bridge.GetAvatarFromID(scene.WindowId), scene.ObjectId).Size);
            }
        }

        [Fact]
        public void UpdatesChangeTitleImageNodesAndKeepIds()
        {
            using (Scene scene = new Scene())
            {
                Assert.True(scene.Bridge.UpdateAvatarTitle(scene.WindowId, "Orders"));
                Avatar window = scene.Bridge.GetAvatarFromID(scene.WindowId);
                Assert.Equal("Orders", window.Name);
                Assert.Equal("Orders", window.WindowTitle);
                Assert.True(scene.Bridge.UpdateAvatarImage(scene.WindowId, new Bitmap(40, 20)));
                Assert.Equal(new Size(40, 20), scene.Bridge.GetAvatarImageFromID(scene.WindowId).Size);

                string textId = Id(Child(window, "nameBox"));
                string buttonId = Id(Child(window, "OK"));
                // A node saved over an object takes all the attributes of the node read, its id too.
                scene.Form.Controls["nameBox"].Text = "Grace";
                AAObjectNode read = scene.Read("nameBox");
                scene.Bridge.SaveAAObjectNodeToAvatar(scene.WindowId, textId, read);
                string savedId = read.objNode.Attributes.Single(a => a.Name == "ID").Value;
                Assert.Equal("Grace", scene.Bridge.GetAAObjectFromObjectID(scene.WindowId, savedId).Attributes.Single(a => a.Name == "Value").Value);
                Assert.Null(scene.Bridge.GetAAObjectNodeFromObjectID(scene.WindowId, textId));

                // A window read anew keeps the ids of the objects it had.
                scene.Form.Controls.Add(new CheckBox { Name = "express", Text = "Express" });
                window = scene.Bridge.UpdateWindowAvatar(scene.Window, scene.Picture, scene.Tech, scene.WindowId);
                Assert.Equal(4, window.RootNode.ChildObjects.Count);
                Assert.Equal(buttonId, Id(Child(window, "OK")));

                Avatar objectAvatar = scene.Bridge.UpdateObjectAvatar(scene.Window, scene.Picture, scene.Read("OK"), scene.Tech, scene.ObjectAvatarId);
                Assert.Equal(scene.ObjectId, Id(objectAvatar.RootNode));
                Assert.Equal("OK", scene.Bridge.GetAAObjectNodeFromObjectID(scene.ObjectAvatarId, scene.ObjectId).objNode.Name);
                Assert.Equal(scene.ObjectAvatarId, scene.Bridge.UpdateObjectAvatar(scene.Window, scene.Picture, null, scene.Tech, scene.ObjectAvatarId).ID);

                // Saving a node answers the avatar saved into, not the one the bridge worked on last.
                Assert.Same(window, scene.Bridge.SaveAAObjectNodeToAvatar(window, buttonId, scene.Read("OK")));
                Assert.Equal(scene.WindowId, scene.Bridge.SaveAAObjectNodeToAvatar(scene.WindowId, buttonId, scene.Read("OK")).ID);

                Avatar copy = scene.Bridge.UpdateAvatar(scene.ObjectAvatarId, window);
                Assert.Equal(scene.WindowId, copy.ID);
                Assert.Equal(Avatar.AvatarTypes.Window, copy.Type);
            }
        }

        [Fact]
        public void ASavedFileLoadsWithTheSameAvatars()
        {
            using (Scene scene = new Scene())
            {
                string copy = Path.Combine(scene.Folder, "copy.xml");
                Assert.True(scene.Bridge.SaveAvatarFile());
                Assert.True(scene.Bridge.SaveAvatarFile(copy));
                Assert.Equal(File.ReadAllText(scene.File.FilePath), File.ReadAllText(copy));
                AvatarAccessBridge loaded = new AvatarAccessBridge(new AvatarFile(copy));
                Assert.Equal("Order entry", loaded.GetAvatarInfoFromAvatar(loaded.GetAvatarFromID(scene.WindowId)).AvatarName);
                AvatarInfo info = loaded.GetAvatarInfoFromID(scene.ObjectAvatarId);
                Assert.Equal("Order entry/OK", info.AvatarName);
                Assert.Equal(Avatar.AvatarTypes.Object, info.AvatarType);
                Assert.Equal(scene.Picture.Size, info.AvatarImage.Size);
                Assert.Equal("OK", info.FirstChild.objNode.Name);
                Assert.Equal(scene.Bridge.GetAvatarUniqueIDFromID(scene.WindowId), loaded.GetAvatarUniqueIDFromID(scene.WindowId));
                Assert.Equal(scene.Bridge.GetAvatarWindowTitleIDFromID(scene.WindowId), loaded.GetAvatarWindowTitleIDFromID(scene.WindowId));
                Assert.Equal(3, loaded.GetAvatarFromID(scene.WindowId).RootNode.ChildObjects.Count);
                Assert.Equal(scene.ObjectId, loaded.GetObjectIDFromAAObjectNode(scene.ObjectAvatarId, scene.Read("OK")));
            }
        }

        [Fact]
        public void ExportedAvatarsImportIntoAnotherFileAndOverwriteOnYesToAll()
        {
            using (Scene scene = new Scene())
            {
                string exported = Path.Combine(scene.Folder, "export.xml");
                Assert.True(scene.Bridge.ExportAvatars(new[] { scene.WindowId, scene.ObjectAvatarId }, exported));
                AvatarFile other = new AvatarFile();
                AvatarAccessBridge bridge = new AvatarAccessBridge(other);
                Assert.True(bridge.ImportAvatars(exported));
                Assert.Equal(new[] { scene.WindowId, scene.ObjectAvatarId }, other.Avatars.Select(a => a.ID));

                // Importing again clashes on both ids: the dialog asks once, and Yes to All overwrites both.
                bridge.UpdateAvatarTitle(scene.WindowId, "Renamed");
                using (Dialogs.Answer("btnYesToAll"))
                    Assert.True(bridge.ImportAvatars(exported, out List<string> overwritten));
                Assert.Equal(2, other.Avatars.Count);
                Assert.Equal("Order entry", bridge.GetAvatarFromID(scene.WindowId).Name);
            }
        }

        [Fact]
        public void AnAvatarTransfersToAnotherFileOnce()
        {
            using (Scene scene = new Scene())
            {
                string path = Path.Combine(scene.Folder, "other.xml"), copy = Path.Combine(scene.Folder, "copy.xml");
                AvatarFile other = new AvatarFile { FilePath = path };
                Assert.True(scene.Bridge.TransfarAvatarAndSaveToFile(scene.ObjectAvatarId, other));
                Assert.Equal("Order entry/OK", new AvatarFile(path).Avatars.Single().Name);
                Assert.True(scene.Bridge.TransfarAvatarAndSaveToFile(scene.WindowId, other, copy));
                Assert.Equal(2, new AvatarFile(copy).Avatars.Count);
                Assert.False(scene.Bridge.TransfarAvatarAndSaveToFile(scene.ObjectAvatarId, other, copy));
            }
        }

        [Fact]
        public void DeletedAvatarsLeaveTheFile()
        {
            using (Scene scene = new Scene())
            {
                Assert.True(scene.Bridge.DeleteAvatarsFromFile(new[] { scene.ObjectAvatarId }));
                Assert.False(scene.Bridge.IsAvatarPresent(scene.ObjectAvatarId));
                Assert.True(scene.Bridge.IsAvatarPresent(scene.WindowId));
                Assert.False(scene.Bridge.DeleteAvatarsFromFile(new[] { scene.ObjectAvatarId }));
            }
        }

        [Fact]
        public void GetAABLastErrorReportsTheMistakesTheBridgeChecksFor()
        {
            using (Scene scene = new Scene())
            {
                Assert.False(scene.Bridge.UpdateAvatarImage((Avatar)null, scene.Picture));
                Assert.Equal("Avatar object is null. Please pass a valid Avatar object", scene.LastErrorText());
                Assert.Null(scene.Bridge.GetAAObjectNodeFromObjectID("no such avatar", scene.ObjectId));
                Assert.NotNull(scene.LastErrorText());
                Assert.False(scene.Bridge.ImportAvatars(Path.Combine(scene.Folder, "missing.xml")));
                Assert.Equal("AAB005", scene.LastErrorCode());
                scene.Bridge.CreateObjectAvatar(scene.Window, scene.Picture, null, scene.Tech, true, out string avatarId, out string objectId);
                Assert.Equal("AAB002", scene.LastErrorCode());
                Assert.Equal("", avatarId);
                AvatarAccessBridge noFile = new AvatarAccessBridge(null);
                noFile.GetAABLastError(out string text, out string code);
                Assert.Equal("AAB001", code);
            }
        }
    }
}
