// Stand-in for the host product's avatar file library (Automation.Core.CommonFiles.Avatar):
// an avatar file kept as plain XML, holding each avatar's fields, picture and object tree.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Automation.Core.CommonFiles.Avatar
{
    public class ObjectNode
    {
        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
        public List<ObjectNode> ChildObjects { get; set; } = new List<ObjectNode>();
    }

    public class Avatar
    {
        public enum AvatarTypes { Window, Object }

        private readonly AvatarFile file;

        public Avatar(AvatarFile avatarFile)
        {
            file = avatarFile;
        }

        public string ID { get; set; }
        public string UpdateID { get; set; }
        public string Name { get; set; }
        public AvatarTypes Type { get; set; }
        public string Technology { get; set; }
        public string Platform { get; set; }
        public string ApplicationType { get; set; }
        public string ApplicationPath { get; set; }
        public string WindowClass { get; set; }
        public IntPtr WindowHandle { get; set; }
        public int WindowHeight { get; set; }
        public int WindowWidth { get; set; }
        public int WindowTop { get; set; }
        public int WindowLeft { get; set; }
        public string WindowState { get; set; }
        public string WindowTitle { get; set; }
        public string WindowTitleID { get; set; }
        public string AvatarVersion { get; set; }
        public Image Image { get; set; }
        public ObjectNode RootNode { get; set; }
    }

    public class AvatarFile
    {
        // The avatar's plain fields, written as XML attributes under their own names.
        private static readonly PropertyInfo[] Fields = typeof(Avatar).GetProperties()
            .Where(p => p.PropertyType != typeof(Image) && p.PropertyType != typeof(ObjectNode)).ToArray();

        public List<Avatar> Avatars { get; } = new List<Avatar>();
        public string FilePath { get; set; }

        public AvatarFile()
        {
        }

        public AvatarFile(string path)
        {
            FilePath = path;
            foreach (XElement element in XDocument.Load(path).Root.Elements("Avatar"))
            {
                Avatar avatar = new Avatar(this);
                foreach (PropertyInfo field in Fields)
                {
                    string text = (string)element.Attribute(field.Name);
                    if (text != null) field.SetValue(avatar, Parse(field.PropertyType, text));
                }
                string picture = (string)element.Element("Image");
                if (picture != null)
                {
                    using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(picture))))
                        avatar.Image = new Bitmap(image);
                }
                XElement root = element.Element("Node");
                if (root != null) avatar.RootNode = ReadNode(root);
                Avatars.Add(avatar);
            }
        }

        public void Save()
        {
            Save(FilePath);
        }

        public void Save(string path)
        {
            XElement avatars = new XElement("Avatars");
            foreach (Avatar avatar in Avatars)
            {
                XElement element = new XElement("Avatar");
                foreach (PropertyInfo field in Fields)
                {
                    object value = field.GetValue(avatar);
                    if (value != null) element.Add(new XAttribute(field.Name, value is IntPtr ? ((IntPtr)value).ToInt64() : value));
                }
                if (avatar.Image != null)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        avatar.Image.Save(stream, ImageFormat.Png);
                        element.Add(new XElement("Image", Convert.ToBase64String(stream.ToArray())));
                    }
                }
                if (avatar.RootNode != null) element.Add(WriteNode(avatar.RootNode));
                avatars.Add(element);
            }
            new XDocument(avatars).Save(path);
        }

        public void Close()
        {
            foreach (Avatar avatar in Avatars) avatar.Image?.Dispose();
            Avatars.Clear();
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(IntPtr)) return new IntPtr(long.Parse(text));
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type);
        }

        private static XElement WriteNode(ObjectNode node)
        {
            return new XElement("Node",
                node.Attributes.Select(a => new XElement("Attribute", new XAttribute("Name", a.Key), new XAttribute("Value", a.Value ?? ""))),
                node.Properties.Select(p => new XElement("Property", new XAttribute("Name", p.Key), new XAttribute("Value", p.Value ?? ""))),
                node.ChildObjects.Select(WriteNode));
        }

        private static ObjectNode ReadNode(XElement element)
        {
            ObjectNode node = new ObjectNode();
            foreach (XElement a in element.Elements("Attribute")) node.Attributes.Add((string)a.Attribute("Name"), (string)a.Attribute("Value"));
            foreach (XElement p in element.Elements("Property")) node.Properties.Add((string)p.Attribute("Name"), (string)p.Attribute("Value"));
            node.ChildObjects.AddRange(element.Elements("Node").Select(ReadNode));
            return node;
        }
    }
}
