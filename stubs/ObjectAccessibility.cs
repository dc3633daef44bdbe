// Stand-in for the host product's accessibility layer (Automation.ObjectAccessibility). The real
// layer reads any live window's objects; this one reads a Windows Forms window of this process,
// found by its handle, and builds the object tree from its real controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Automation.ObjectModel;

namespace Automation.ObjectAccessibility
{
    public class AAObjectItem
    {
        public object Item { get; }

        public AAObjectItem(string item)
        {
            Item = item;
        }
    }

    public class AAObjectNode
    {
        public AAObject objNode;
        public AAObject objParent;
        public List<AAObjectNode> Children = new List<AAObjectNode>();
        public List<AAObjectItem> Items = new List<AAObjectItem>();
        public List<Object> SearchCriteria = new List<Object>();
    }

    public static class JavaAPI
    {
        // No Java access bridge is present here.
        public static bool IsJava64BitFlag => false;
    }

    public class AAObjectTree
    {
        public AAObjectNode RootNode { get; private set; }
        public string AvatarVersion { get; set; }
        public bool IsJava64BitFlag { get; set; }
        public AAOABTechnology installPluginTech { get; private set; }
        public bool IsCrossDomain { get; private set; }

        public void Create(IntPtr handle, AAOABTechnologyMode mode, AAOABTechnology tech)
        {
            Control window = Control.FromHandle(handle);
            RootNode = window == null ? null : Read(window, window, null, string.Empty, tech);
        }

        private static AAObjectNode Read(Control window, Control control, AAObject parent, string dynamicIndex, AAOABTechnology tech)
        {
            Point at = control == window ? Point.Empty : window.PointToClient(control.PointToScreen(Point.Empty));
            Size size = control == window ? window.ClientSize : control.Size;
            var attributes = new List<AAOABObjectProperty>();
            void Add(AAOABObjectPropertyName name, object value) => attributes.Add(new AAOABObjectProperty(name.ToString(), value.ToString()));
            Add(AAOABObjectPropertyName.ID, Guid.NewGuid());
            Add(AAOABObjectPropertyName.Description, control is TextBoxBase || control.Text.Length == 0 ? control.Name : control.Text);
            Add(AAOABObjectPropertyName.Role, RoleOf(control));
            Add(AAOABObjectPropertyName.Value, control is TextBoxBase || control is ComboBox ? control.Text : (control as CheckBox)?.Checked.ToString() ?? string.Empty);
            Add(AAOABObjectPropertyName.Type, control.GetType().Name);
            Add(AAOABObjectPropertyName.X, at.X);
            Add(AAOABObjectPropertyName.Y, at.Y);
            Add(AAOABObjectPropertyName.Width, size.Width);
            Add(AAOABObjectPropertyName.Height, size.Height);
            Add(AAOABObjectPropertyName.DynamicIndex, dynamicIndex);
            Add(AAOABObjectPropertyName.State, (control.Visible ? "visible" : "invisible") + (control.Enabled ? ",enabled" : ",disabled") + (control.Focused ? ",focused" : ""));
            var properties = new List<AAOABObjectProperty>
            {
                new AAOABObjectProperty("AllowsMultipleSelection", ((control as ListBox)?.SelectionMode > SelectionMode.One).ToString()),
                new AAOABObjectProperty("IsReadOnly", ((control as TextBoxBase)?.ReadOnly ?? false).ToString()),
            };
            AAObjectNode node = new AAObjectNode { objParent = parent };
            node.objNode = new AAObject(attributes, properties) { Technology = tech, WindowTitle = window.Text };
            IList items = (IList)(control as ListBox)?.Items ?? (control as ComboBox)?.Items;
            if (items != null) node.Items.AddRange(items.Cast<object>().Select(i => new AAObjectItem(i.ToString())));
            for (int i = 0; i < control.Controls.Count; i++)
            {
                string index = (dynamicIndex.Length == 0 ? "" : dynamicIndex + "|") + (i + 1);
                node.Children.Add(Read(window, control.Controls[i], node.objNode, index, tech));
            }
            return node;
        }

        private static AAOABObjectType RoleOf(Control control)
        {
            if (control is Form) return AAOABObjectType.WindowBody;
            if (control is ButtonBase) return AAOABObjectType.Button;
            if (control is TextBoxBase) return AAOABObjectType.Text;
            if (control is ListBox) return AAOABObjectType.ListBox;
            if (control is ComboBox) return AAOABObjectType.Combobox;
            if (control is TabControl) return AAOABObjectType.TabControl;
            if (control is TabPage) return AAOABObjectType.TabPage;
            if (control is MenuStrip) return AAOABObjectType.MenuBar;
            return AAOABObjectType.Client;
        }
    }
}
