/*
 * Declares the shared state and native entry points for a license provider derived from
 * System.ComponentModel.LicenseProvider. Static byte arrays and strings hold license, key,
 * signature and product data for every instance, while a small set of instance fields holds
 * generator state for each provider object. The extern declarations bind Win32 calls for file
 * input and output, module path lookup, adapter enumeration, window enabling and ending the
 * current process.
 */
namespace Licensing
{
    using System;
    using System.Security;
    using System.Text;
    using System.Collections;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    /// <summary>
    /// DesignTimeVisible(false) keeps the class out of the Windows Forms designer toolbox, and
    /// being internal it is reachable only from its own assembly.
    /// </summary>
    [DesignTimeVisible(false),]
    internal partial class EmbeddedLicenseProvider : System.ComponentModel.LicenseProvider
    {
        // Fields
        private const double DoubleScale = 4.656612873077393E-10;
        private const double RandomScaleB = 2.3283064365386963E-10;
        private const uint SeedMultiplierA = 842502087;
        private const uint SeedMultiplierB = 3579807591;
        private const uint SeedOffset = 273326509;
        private const uint Bit30 = 1073741824;
        private const uint SignBit = 2147483648;
        private const uint ValueOne = 1;
        private const uint ValueTwo = 2;
        private const uint ValueOneAlt = 1;
        private const uint ValueTwoAlt = 2;
        private const uint ValueThree = 3;
        private const uint ValueFour = 4;
        /// <summary>
        /// All static fields are shared by every instance in the AppDomain, so they start as null
        /// or false until something assigns them.
        /// </summary>
        internal static object LicenseLock;
        private static System.Collections.SortedList LicenseCache;
        private static System.Collections.SortedList KeyCache;
        private static bool isCacheLoaded;
        private static bool initialized;
        internal static byte[] KeyData;

        internal static byte[] LicenseData;
        internal static byte[] SignatureData;
        internal static string LicenseKey;
        private static string cachedEntryPath;
        internal static string ProductName;
        internal static string ProductVersion;
        /// <summary>
        /// Each cached string is declared beside a bool with the matching letter, and the bools all
        /// begin as false.
        /// </summary>
        private static string cachedValueB;
        private static bool isValueBLoaded;
        private static string cachedValueC;
        private static bool isValueCLoaded;
        private static string cachedValueD;
        private static bool isValueDLoaded;
        private static string cachedValueE;
        private static bool isValueELoaded;
        private static string cachedValueF;
        private static bool isValueFLoaded;
        private static string cachedValueG;
        private static bool isValueGLoaded;
        private static string cachedValueH;
        private static bool isValueHLoaded;

        /// <summary>
        /// These five are instance fields, so each provider object carries its own generator state,
        /// separate from the shared static data, and all start at zero.
        /// </summary>
        private uint rngState0;
        private uint rngState1;
        private uint rngState2;
        private uint rngState3;
        private uint rngLastValue;

        /// <summary>
        /// EnableWindow returns nonzero when the window was previously disabled, not whether the
        /// call succeeded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        internal static extern bool EnableWindow(IntPtr p0, bool p1);

        /// <summary>
        /// The StringBuilder needs a capacity of at least p2 characters, and a zero return means
        /// failure, readable through Marshal.GetLastWin32Error because SetLastError is set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
        public static extern uint GetModuleFileName([In] System.IntPtr p0, [Out] System.Text.StringBuilder p1, [In][MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int p2);

        /// <summary>
        /// On success TerminateProcess ends the target with exit code p1, so with the current
        /// process as target the call does not return.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern bool TerminateProcess(IntPtr p0, int p1);
        /// <summary>
        /// GetCurrentProcess returns a pseudo-handle that needs no CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
        private static extern uint GetFileSize(uint p0, IntPtr p1);
        /// <summary>
        /// p3 receives the number of bytes actually read, which can be zero on a successful read at
        /// end of file.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
        private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);
        [DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
        private static extern uint CreateFile(string p0, uint p1, uint p2, IntPtr p3, uint p4, uint p5, IntPtr p6);
        /// <summary>
        /// This binds the same CreateFile export under another name, returning the handle as IntPtr
        /// instead of uint.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern IntPtr CreateFileHandle(string p0, uint p1, int p2, IntPtr p3, int p4, int p5, IntPtr p6);
        [DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
        private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(uint p0);
        /// <summary>
        /// p1 is in and out: when the buffer is too small the call fails and writes the required
        /// size there, so it is usually called twice.
        /// </summary>
        [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        internal static extern int GetAdaptersInfo(IntPtr p0, ref long p1);


    }
}
