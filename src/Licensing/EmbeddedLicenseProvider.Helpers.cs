/*
 * Hands licenses to the component model and provides the helpers that validation uses. GetLicense
 * and InitializeLicensing both pass into ValidateLicense, while the path helpers place license
 * files beside the assembly or under the temp folder. Every Next method advances the same
 * four-word xorshift128 state (rngState0 to rngState3), so SeedGenerator must run first, and each
 * draw moves the shared sequence on. The remaining helpers read assembly metadata, detect older
 * Windows releases, route messages to the user and build an MD5-based machine fingerprint; license
 * validation and fingerprinting each take a static lock.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Licensing
{
	internal partial class EmbeddedLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			// The flag is set before the lock is taken, so a license request made while a
			// validation is running gets an empty EmbeddedLicense at once instead of starting a
			// second validation.
			if (isCacheLoaded) return new EmbeddedLicense(this, "");
			isCacheLoaded = true;
			object lockObject;
			// LicenseLock serializes validations; isCacheLoaded is cleared inside the lock once
			// ValidateLicense ends, also when it refuses with an exception.
			lock (lockObject = LicenseLock) {
				try {
					return ValidateLicense(context, type, instance, allowExceptions, false, false, false, "", "", null, false, false, false);
				} finally {
					isCacheLoaded = false;
				}
			}
		}
		/// <summary>
		/// Runs one validation per process with no license context; once the static initialized
		/// flag is set, later calls do nothing.
		/// </summary>
		internal static void InitializeLicensing()
		{
			if (!initialized) {
				initialized = true;
				new EmbeddedLicenseProvider().ValidateLicense(null, typeof(EmbeddedLicenseProvider), true, true, false, false, false, "", "", null, false, false, false);
			}
		}
		/// <summary>
		/// The result is the assembly folder, then the assembly's simple name with "e6q" appended
		/// as a subfolder, then name; for assembly "Bridge" in C:\App and name "lic.dat" it gives
		/// C:\App\Bridgee6q\lic.dat.
		/// </summary>
		internal static string BuildStoragePath(string name)
		{
			string directory = ResolveAssemblyDirectory(LicenseManager.CurrentContext);
			return String.Format(@"{0}\{1}", directory, typeof(EmbeddedLicenseProvider).Assembly.GetName().Name + @"e6q\" + name);
		}
		/// <summary>
		/// Same layout as BuildStoragePath but rooted at the user temp folder; GetTempPath already
		/// ends in a backslash, so the result holds a doubled separator before the assembly name.
		/// </summary>
		internal static string BuildTempPath(string name) => string.Format(@"{0}\{1}", Path.GetTempPath(), typeof(EmbeddedLicenseProvider).Assembly.GetName().Name + @"e6q\" + name);
		/// <summary>
		/// Null or empty text gives an empty string; otherwise the MD5 runs over Encoding.Default
		/// (ANSI code page) bytes and returns 32 uppercase hex characters, since BitConverter's
		/// "AB-CD" form has its dashes removed.
		/// </summary>
		internal static string ComputeMd5Hex(string text)
		{
			if (text == null || text.Length == 0) return String.Empty;
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] data = Encoding.Default.GetBytes(text);
			byte[] hash = md5.ComputeHash(data);
			return BitConverter.ToString(hash).Replace("-", "");
		}
		internal static string ResolveAssemblyDirectory(LicenseContext context)
		{
			string path = null;
			if (context != null) {
				// A design-time context can supply a type resolution service that knows where the
				// assembly really lives; runtime contexts usually return null here, so the
				// CodeBase fallback below is taken.
				System.ComponentModel.Design.ITypeResolutionService resolver = (System.ComponentModel.Design.ITypeResolutionService)context.GetService(typeof(System.ComponentModel.Design.ITypeResolutionService));
				if (resolver != null) path = Path.GetDirectoryName(resolver.GetPathOfAssembly(typeof(EmbeddedLicenseProvider).Assembly.GetName()));
			}
			if (path != null) return path;
			path = typeof(EmbeddedLicenseProvider).Assembly.CodeBase;
			if (path.StartsWith("file:///")) path = path.Replace("file:///", ""); else path = typeof(EmbeddedLicenseProvider).Module.FullyQualifiedName;
			return Path.GetDirectoryName(path);
		}
		/// <summary>
		/// Only the first state word takes the seed (bits kept, so -1 becomes 0xFFFFFFFF); the
		/// other three come from constants, so equal seeds always reproduce the same sequence.
		/// </summary>
		internal void SeedGenerator(int seed)
		{
			rngState0 = (uint)seed;
			rngState1 = SeedMultiplierA;
			rngState2 = SeedMultiplierB;
			rngState3 = SeedOffset;
		}
		internal int NextInt()
		{
			// One xorshift128 step: t = x ^ (x << 11), the words shift down one place, and the new
			// last word is w ^ (w >> 19) ^ t ^ (t >> 8).
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8));
			var result = rngState3 & 0x7fffffffu;
			// A masked result of 0x7fffffff is redrawn, so the range is 0 to int.MaxValue - 1.
			return result == 0x7fffffffu ? NextInt() : (int)result;
		}
		internal int NextBelow(int maxValue)
		{
			// A negative limit throws; a limit of 0 always yields 0 because the product is scaled
			// by maxValue.
			if (maxValue < 0) throw new Exception("Must be non-negative input "+ maxValue  +" ! ");
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8));
			// The 31-bit draw is multiplied by DoubleScale and then by maxValue, and the cast
			// truncates toward zero.
			return (int)(DoubleScale * (int.MaxValue & rngState3) * maxValue);
		}
		internal int NextIntInRange(int minValue, int maxValue)
		{
			int result = NextRangeRaw(minValue, maxValue);
			// Any raw result outside [minValue, maxValue] is replaced by maxValue, so the upper
			// bound can be returned.
			if (result < minValue || result > maxValue) return maxValue;
			return result;
		}
		private int NextRangeRaw(int minValue, int maxValue)
		{
			if (minValue > maxValue) throw new Exception("Min cannot be greater than max!");
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			// The int subtraction wraps when the span exceeds int.MaxValue: minValue =
			// int.MinValue, maxValue = int.MaxValue gives range -1, so the branch below uses the
			// full 32-bit word and a long difference with RandomScaleB.
			int range = maxValue - minValue;
			if (range < 0) return minValue + (int)(RandomScaleB * (rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8))) * ((long)maxValue - (long)minValue));
			return minValue + (int)(DoubleScale * (int.MaxValue & (rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8)))) * range);
		}
		internal double NextDouble()
		{
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			// The new state word is assigned inside the expression, so the state advances exactly
			// once per call.
			return DoubleScale * (int.MaxValue & (rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8))));
		}
		/// <summary>
		/// Works on local copies of the state and writes them back at the end; an empty buffer
		/// leaves the state unchanged, and a null buffer throws on Length.
		/// </summary>
		internal void NextBytes2(byte[] buffer)
		{
			uint s0 = rngState0;
			uint s1 = rngState1;
			uint s2 = rngState2;
			uint s3 = rngState3;
			int index = 0;
			uint temp;
			// Each step writes one state word as four bytes, low byte first; the Length - 3 limit
			// lets only whole groups through, e.g. a 6-byte buffer runs once (bytes 0 to 3) and
			// leaves bytes 4 and 5 for the tail below.
			for (int limit = buffer.Length - 3; index < limit; s0 = s1, s1 = s2, s2 = s3, s3 = (s3 ^ (s3 >> 19)) ^ (temp ^ (temp >> 8)), buffer[index++] = (byte)s3, buffer[index++] = (byte)(s3 >> 8), buffer[index++] = (byte)(s3 >> 16), buffer[index++] = (byte)(s3 >> 24)) temp = s0 ^ (s0 << 11);
			// One more word supplies the last one to three bytes, and its unused high bytes are
			// dropped.
			if (index < buffer.Length) {
				temp = s0 ^ (s0 << 11);
				s0 = s1;
				s1 = s2;
				s2 = s3;
				s3 = (s3 ^ (s3 >> 19)) ^ (temp ^ (temp >> 8));
				buffer[index++] = (byte)s3;
				if (index < buffer.Length) {
					buffer[index++] = (byte)(s3 >> 8);
					if (index < buffer.Length) {
						buffer[index++] = (byte)(s3 >> 16);
						if (index < buffer.Length) buffer[index] = (byte)(s3 >> 24);
					}
				}
			}
			rngState0 = s0;
			rngState1 = s1;
			rngState2 = s2;
			rngState3 = s3;
		}
		internal uint NextUInt()
		{
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			// Returns all 32 bits of the new state word, without masking.
			return rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8));
		}
		internal int NextPositiveInt()
		{
			uint temp = rngState0 ^ (rngState0 << 11);
			rngState0 = rngState1;
			rngState1 = rngState2;
			rngState2 = rngState3;
			// Clearing the sign bit gives 0 to int.MaxValue inclusive, unlike NextInt, which
			// excludes int.MaxValue.
			return int.MaxValue & (int)(rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8)));
		}
		internal bool NextBool()
		{
			// When the mask reaches 1, a fresh word is drawn and testing restarts at SignBit; each
			// later call shifts the mask right one place and tests the next lower bit of the same
			// word. A clear bit means true.
			if (bitMask == 1) {
				uint temp = rngState0 ^ (rngState0 << 11);
				rngState0 = rngState1;
				rngState1 = rngState2;
				rngState2 = rngState3;
				rngLastValue = rngState3 = (rngState3 ^ (rngState3 >> 19)) ^ (temp ^ (temp >> 8));
				bitMask = SignBit;
				return (rngLastValue & bitMask) == 0u;
			}
			return (rngLastValue & (bitMask >>= 1)) == 0u;
		}
		private void ResetState() { }
		/// <summary>
		/// A missing attribute makes the [0] index throw, and the catch turns that into an empty
		/// string, as does an unrecognized type.
		/// </summary>
		private string GetAssemblyAttributeValue(Assembly assembly, Type attributeType)
		{
			try {
				if (attributeType == typeof(AssemblyCompanyAttribute)) {
					AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return company.Company.ToString();
				}
				if (attributeType == typeof(AssemblyCopyrightAttribute)) {
					AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return copyright.Copyright.ToString();
				}
				if (attributeType == typeof(AssemblyDescriptionAttribute)) {
					AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return description.Description.ToString();
				}
				if (attributeType == typeof(AssemblyProductAttribute)) {
					AssemblyProductAttribute product = (AssemblyProductAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return product.Product.ToString();
				}
				if (attributeType == typeof(AssemblyTitleAttribute)) {
					AssemblyTitleAttribute title = (AssemblyTitleAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return title.Title.ToString();
				}
				if (attributeType == typeof(AssemblyTrademarkAttribute)) {
					AssemblyTrademarkAttribute trademark = (AssemblyTrademarkAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
					return trademark.Trademark.ToString();
				}
				if (attributeType == typeof(Version)) {
					Version version = assembly.GetName().Version;
					return version.ToString().Replace(".", "").Replace("0", "");
				}
				if (attributeType == typeof(AssemblyName)) return assembly.GetName().Name;
			} catch {
				return "";
			}
			return "";
		}
		/// <summary>
		/// Scans every assembly loaded in the current AppDomain and returns true on the first
		/// exact, case-sensitive match; assemblies that lack the attribute throw inside the try and
		/// are skipped.
		/// </summary>
		private bool AssemblyAttributeMatches(Type attributeType, string value)
		{
			foreach (Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies()) {
				try {
					if (attributeType == typeof(AssemblyCompanyAttribute)) {
						AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (company.Company.ToString() == value) return true;
					}
					if (attributeType == typeof(AssemblyCopyrightAttribute)) {
						AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (copyright.Copyright.ToString() == value) return true;
					}
					if (attributeType == typeof(AssemblyDescriptionAttribute)) {
						AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (description.Description.ToString() == value) return true;
					}
					if (attributeType == typeof(AssemblyProductAttribute)) {
						AssemblyProductAttribute product = (AssemblyProductAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (product.Product.ToString() == value) return true;
					}
					if (attributeType == typeof(AssemblyTitleAttribute)) {
						AssemblyTitleAttribute title = (AssemblyTitleAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (title.Title.ToString() == value) return true;
					}
					if (attributeType == typeof(AssemblyTrademarkAttribute)) {
						AssemblyTrademarkAttribute trademark = (AssemblyTrademarkAttribute)assembly.GetCustomAttributes(attributeType, false)[0];
						if (trademark.Trademark.ToString() == value) return true;
					}
					if (attributeType == typeof(Version)) {
						Version version = assembly.GetName().Version;
						if (version.ToString().Replace(".", "").Replace("0", "") == value.Replace(".", "").Replace("0", "")) return true;
					}
					if (attributeType == typeof(AssemblyName) && assembly.GetName().Name.ToString() == value) return true;
				} catch {
				};
			}
			return false;
		}
		/// <summary>
		/// Returns true for the Win9x family and for NT 5.1; NT 4, 5.0, 5.2, 6.x and later, and all
		/// other platforms give false.
		/// </summary>
		internal static bool IsLegacyWindows()
		{
			OperatingSystem os = Environment.OSVersion;
			if (os.Platform == PlatformID.Win32Windows) return true;
			if (os.Platform == PlatformID.Win32NT) {
				if (os.Version.Major == 4) return false;
				if (os.Version.Major == 5) {
					if (os.Version.Minor != 1) return false;
					return true;
				}
			}
			return false;
		}
		internal static void ShowMessage(string message)
		{
			try {
				try {
					// Looks for a type in this assembly that carries an attribute with the given
					// full name and invokes a static method on it by name; a reflection failure
					// here falls through to MessageBox.
					Type[] types = typeof(EmbeddedLicenseProvider).Assembly.GetTypes();
					for (int i = 0; i < types.Length; i++) {
						foreach (object attribute in types[i].GetCustomAttributes(false)) if (attribute.GetType().FullName == "eNnRi9G079ZYHPgnGV.e0AnO5AkjQTqRUL8nc") {
							types[i].InvokeMember("ej68wjx57qNx25GVtn", BindingFlags.InvokeMethod, null, null, new object[] { message });
							return;
						}
					}
				} catch {
				}
				try {
					// If showing the dialog fails, the text goes to DebugWrite, and the outer
					// catch stops any exception from reaching the caller.
					MessageBox.Show(message);
				} catch {
					DebugWrite("Message box empty: " + message + "\nReport your license issue to Technical Support (support@vendor.example) serial(0x3c51b4fe0e3cb0f9UL,0x78b1e1e6006fe0eeUL).");
				}
			} catch {
			}
		}
		internal static void DebugWrite(string message)
		{
			Console.Error.WriteLine(message);
		}
		/// <summary>
		/// The result is cached in a static field after the first success; an exception returns ""
		/// and leaves the cache null, so the next call tries again.
		/// </summary>
		private static string GetEntryAssemblyPath()
		{
			try {
				if (cachedEntryPath == null) {
					Assembly entryAssembly = Assembly.GetEntryAssembly();
					// The entry assembly is null when an unmanaged host starts the process, so
					// GetModuleFileName with a null module handle reads the executable path into a
					// 260-character buffer.
					if (entryAssembly == null) {
						try {
							StringBuilder buffer = new StringBuilder(260);
							_ = GetModuleFileName(IntPtr.Zero, buffer, buffer.Capacity);
							cachedEntryPath = Path.GetFullPath(buffer.ToString());
						} catch {
							var codeBase = entryAssembly.EscapedCodeBase;
							var uri = new Uri(codeBase);
							if (uri.Scheme == "file") cachedEntryPath = ToLocalFilePath(codeBase); else cachedEntryPath = uri.ToString();
						}
					} else {
						var codeBase = entryAssembly.EscapedCodeBase;
						Uri uri = new Uri(codeBase);
						// File URIs become local paths, and other schemes are kept in URI form.
						if (uri.Scheme == "file") cachedEntryPath = ToLocalFilePath(codeBase); else cachedEntryPath = uri.ToString();
					}
				}
				return cachedEntryPath;
			} catch {
				return "";
			}
		}
		internal static string ToLocalFilePath(string url)
		{
			Uri uri = new Uri(url);
			return uri.LocalPath + uri.Fragment;
		}
		internal static string ComputeMachineFingerprint(bool includeSource1, bool includeSource2, bool includeSource3, bool includeSource4, bool includeSource5, bool includeSource6)
		{
			// The groups come out in the order sources 5, 1, 2, 3, 4, 6, each taking bytes 3 and
			// 11 of the MD5 of the source's UTF-16 text, which gives a form like
			// XXXX-XXXX-XXXX-XXXX-XXXX-XXXX.
			lock (CachedInstance) {
				string fingerprint = "";
				MD5 md5 = new MD5CryptoServiceProvider();
				if (includeSource5) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource5()));
					fingerprint = hash[3].ToString("X2");
					fingerprint += hash[11].ToString("X2") + "-";
				} else
					fingerprint = "SI7-";
				if (includeSource1) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource1()));
					fingerprint += hash[3].ToString("X2");
					fingerprint += hash[11].ToString("X2") + "-";
				} else {
					// A disabled source still adds four hex characters, taken from hashing the
					// fingerprint built so far at byte positions that differ per slot; the result
					// stays fixed for the same flags and source values.
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += hash[6].ToString("X2");
					fingerprint += hash[7].ToString("X2") + "-";
				}
				if (includeSource2) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource2()));
					fingerprint += hash[3].ToString("X2");
					fingerprint += hash[11].ToString("X2") + "-";
				} else {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += hash[15].ToString("X2");
					fingerprint += hash[7].ToString("X2") + "-";
				}
				if (includeSource3) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource3()));
					fingerprint += hash[3].ToString("X2");
					fingerprint += hash[11].ToString("X2") + "-";
				} else {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += hash[2].ToString("X2");
					fingerprint += hash[14].ToString("X2") + "-";
				}
				if (includeSource4) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource4()));
					fingerprint += hash[3].ToString("X2");
					fingerprint += hash[11].ToString("X2") + "-";
				} else {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += hash[1].ToString("X2");
					fingerprint += hash[9].ToString("X2") + "-";
				}
				if (includeSource6) {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(GetFingerprintSource6()));
					fingerprint += hash[3].ToString("X2");
					// The last group gets no trailing dash.
					fingerprint += hash[11].ToString("X2");
				} else {
					byte[] hash = md5.ComputeHash(Encoding.Unicode.GetBytes(fingerprint));
					fingerprint += hash[6].ToString("X2");
					fingerprint += hash[8].ToString("X2");
				}
				return fingerprint;
			}
		}
	}
}
