// Stand-in for the host product's object model (Automation.ObjectModel): an accessible object
// read from its attribute and property lists, and the names and kinds that describe it.
using System;
using System.Collections.Generic;

namespace Automation.ObjectModel
{
    public enum AAOABObjectPropertyName
    {
        ID, Description, Role, Value, Type, X, Y, Width, Height, DynamicIndex, State, AAOPROPERTY_NAME, STATES
    }

    public enum AAOABObjectType
    {
        Client, Text, Button, WindowBody, Combobox, ListBox, Menu, MenuItem, OptionMenu, PopUpMenu, MenuPopup, MenuDropDown,
        Tab, TabPage, TabControl, MenuBar, MenuBar2,
        AAOBJTYPE_MENUITEM, AAOBJTYPE_MENUBARITEM, AAOBJTYPE_DROPDOWNITEM, AAOBJTYPE_DROPDOWNLIST,
        AAOBJTYPE_TOOLBARHOTTEXT, AAOBJTYPE_TOOLBARLINK, AAOBJTYPE_TOOLBARLINKITEM,
        AAOBJTYPE_LISTITEM, AAOBJTYPE_LISTVIEWITEM, AAOBJTYPE_TABLEROW, AAOBJTYPE_TOOLBARBUTTON, AAOBJTYPE_TOOLBARBUTTONSPLIT,
        AAOBJTYPE_DIALOG, AAOBJTYPE_FILECHOOSER, AAOBJTYPE_FILELIST, AAOBJTYPE_JTBUTTON
    }

    public enum AAOABTechnologyType { AATECH_WIN32, AATECH_JAVA }

    public enum AAOABApplicationType { Unknown }

    public enum AAOABTechnologyMode { BLINDPATTERN }

    public class AAOABTechnology
    {
        public AAOABTechnologyType techType;
        public string platformType;
        public AAOABApplicationType applicationType;

        public AAOABTechnology(string technology, string platform)
        {
            Enum.TryParse(technology, out techType);
            platformType = platform;
        }
    }

    public class AAOABObjectProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public AAOABObjectProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class AAObject
    {
        public List<AAOABObjectProperty> Attributes { get; set; }
        public List<AAOABObjectProperty> Properties { get; set; }
        public AAOABTechnology Technology { get; set; }
        public string WindowTitle { get; set; }

        public AAObject() : this(new List<AAOABObjectProperty>(), new List<AAOABObjectProperty>())
        {
        }

        public AAObject(List<AAOABObjectProperty> attributes, List<AAOABObjectProperty> properties)
        {
            Attributes = attributes;
            Properties = properties;
        }

        public List<AAOABObjectProperty> GetAttributeList()
        {
            return Attributes;
        }

        public string Name => Read(AAOABObjectPropertyName.Description);
        public AAOABObjectType Role => Enum.TryParse(Read(AAOABObjectPropertyName.Role), out AAOABObjectType role) ? role : AAOABObjectType.Client;
        public int Left => Number(AAOABObjectPropertyName.X);
        public int Top => Number(AAOABObjectPropertyName.Y);
        public int Width => Number(AAOABObjectPropertyName.Width);
        public int Height => Number(AAOABObjectPropertyName.Height);

        private string Read(AAOABObjectPropertyName name)
        {
            return Attributes.Find(a => a.Name == name.ToString())?.Value ?? string.Empty;
        }

        private int Number(AAOABObjectPropertyName name)
        {
            int.TryParse(Read(name), out int value);
            return value;
        }
    }
}
