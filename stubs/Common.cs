// Stand-ins for the host product's common services: its message table (CommonLib), its
// instrumentation and log (COMLogger, Log), its settings (ProductConfiguration) and its
// product routines (Routines).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Automation.Core.Common
{
    public static class CommonLib
    {
        public const int _ERROR_CODE_KEY = 1;
        public const int _ERROR_MESSAGE_KEY = 2;
        public const int _CODE_AVATAR_CREATION_WINDOW_SET_NULL = 3;
        public const int _TEXT_AVATAR_CREATION_WINDOW_SET_NULL = 4;
        public const int _CODE_AVATAR_NOT_PRESENT = 5;
        public const int _TEXT_AVATAR_NOT_PRESENT = 6;
        public const int _CODE_AVATAR_SAVE_SAVE_FAILED = 7;
        public const int _CODE_AVATAR_IMPORT_FAILED = 8;
        public const int _CODE_AVATAR_EXPORT_FAILED = 9;
        public const int _SETTINGS_BACKWARD_COMPATIBILITY_SECT = 10;
        public const int _BACKWARD_COMPATIBILITY = 11;
        public const int _SETTING_DEFAULT_VALUE_ENABLE = 12;
        public const int _UNTITLED_LABEL = 13;
        public const int _INSTRU_MSG_002 = 102;
        public const int _INSTRU_MSG_003 = 103;
        public const int _INSTRU_MSG_004 = 104;
        public const int _INSTRU_MSG_005 = 105;
        public const int _INSTRU_MSG_006 = 106;
        public const int _INSTRU_MSG_019 = 119;
        public const int _INSTRU_MSG_020 = 120;

        private static readonly Dictionary<int, string> Table = new Dictionary<int, string>
        {
            { _ERROR_CODE_KEY, "AAB001" },
            { _ERROR_MESSAGE_KEY, "The avatar file or the window's objects could not be read." },
            { _CODE_AVATAR_CREATION_WINDOW_SET_NULL, "AAB002" },
            { _TEXT_AVATAR_CREATION_WINDOW_SET_NULL, "No object or avatar file was given." },
            { _CODE_AVATAR_NOT_PRESENT, "AAB003" },
            { _TEXT_AVATAR_NOT_PRESENT, "No avatar holds the object." },
            { _CODE_AVATAR_SAVE_SAVE_FAILED, "AAB004" },
            { _CODE_AVATAR_IMPORT_FAILED, "AAB005" },
            { _CODE_AVATAR_EXPORT_FAILED, "AAB006" },
            { _SETTINGS_BACKWARD_COMPATIBILITY_SECT, "BackwardCompatibility" },
            { _BACKWARD_COMPATIBILITY, "AvatarVersion" },
            { _SETTING_DEFAULT_VALUE_ENABLE, "Enable" },
            { _UNTITLED_LABEL, "Untitled" },
            { _INSTRU_MSG_002, "Looking for an object avatar: " },
            { _INSTRU_MSG_003, "Object avatar found: " },
            { _INSTRU_MSG_004, "Object found: " },
            { _INSTRU_MSG_005, "No avatar file: " },
            { _INSTRU_MSG_006, "Looking for an object avatar in a window: " },
            { _INSTRU_MSG_019, "No object avatar found: " },
            { _INSTRU_MSG_020, "No object node given: " },
        };

        public static string GetString(int key)
        {
            return Table[key];
        }
    }

    public class COMLogger
    {
        public void SendToInstrumentation(string message, object value)
        {
            Trace.WriteLine(message + value);
        }
    }

    public static class Log
    {
        public enum Modules { AVATAR_ACCESS_BRIDGE, Framework }

        public enum LogTypes { ERROR }

        public static void Write(Modules module, LogTypes type, string message, string label, Exception exception = null)
        {
            Trace.WriteLine(module + " " + type + ": " + message + " " + label + " " + exception?.Message);
        }
    }
}

namespace Automation.Common.Configuration
{
    public enum ProductComponents { DesignStudio_App }

    public static class ProductConfiguration
    {
        // Settings live in Automation.settings beside this library, one "component.section.key=value" a line.
        public static string GetValue(ProductComponents component, string section, string key, string defaultValue)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(ProductConfiguration).Assembly.Location), "Automation.settings");
            string name = component + "." + section + "." + key + "=";
            if (!File.Exists(file)) return defaultValue;
            string line = File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(name));
            return line == null ? defaultValue : line.Substring(name.Length);
        }
    }
}

namespace Automation.Common
{
    public static class Routines
    {
        public static string ProductVersion => typeof(Routines).Assembly.GetName().Version.ToString();

        public static string GetProductTitle()
        {
            Assembly product = Assembly.GetEntryAssembly() ?? typeof(Routines).Assembly;
            return product.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? product.GetName().Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image GetImage(string resourceName)
        {
            using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null) return null;
                using (Image image = Image.FromStream(stream)) return new Bitmap(image);
            }
        }
    }
}
