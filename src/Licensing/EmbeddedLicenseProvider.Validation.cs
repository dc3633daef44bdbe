/*
 * The one validation routine behind GetLicense, InitializeLicensing, LicenseActivator and
 * LicenseDataCache, and the members it rests on: the machine identifiers, the key and signature
 * checks and the licence constants. A licence is a block that ChecksumVerifier.Verify accepts;
 * where none verifies, the check refuses.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using IntelliLock.Licensing;

namespace Licensing
{
	internal partial class EmbeddedLicenseProvider
	{
		private uint bitMask = ValueOne;

		static EmbeddedLicenseProvider()
		{
			Bootstrap.Initializer.Initialize();
		}

		/// <summary>
		/// The flags select the operation: deactivate, reactivate with the licence text in code,
		/// hasData (does data verify) or loadData (keep data in LicenseDataCache.LicenseBytes);
		/// with none of them it is a plain validation of the licence file.
		/// </summary>
		internal License ValidateLicense(LicenseContext context, Type type, object instance, bool allowExceptions, bool reserved5,
			bool deactivate, bool reactivate, string code, string operation, byte[] data, bool reserved11, bool hasData, bool loadData)
		{
			if (hasData || loadData) {
				if (!new ChecksumVerifier().Verify(data)) return null;
				if (loadData) LicenseVerification.LicenseDataCache.LicenseBytes = data;
				return new EmbeddedLicense(this, Convert.ToBase64String(data));
			}
			if (reactivate) {
				byte[] bytes;
				try {
					bytes = Convert.FromBase64String(code);
				} catch (FormatException) {
					return null;
				}
				if (!new ChecksumVerifier().Verify(bytes)) return null;
				string target = BuildStoragePath(LicenseFileName);
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.WriteAllBytes(target, bytes);
				return new EmbeddedLicense(this, code);
			}
			string file = new[] { BuildStoragePath(LicenseFileName), BuildTempPath(LicenseFileName), Path.Combine(ResolveAssemblyDirectory(context), LicenseFileName) }.FirstOrDefault(File.Exists);
			byte[] licence = file == null ? null : File.ReadAllBytes(file);
			bool verified = licence != null && new ChecksumVerifier().Verify(licence);
			if (deactivate) {
				// The confirmation code binds the removed licence to the options it was given.
				if (verified) {
					File.Delete(file);
					LicenseActivation.LicenseActivator.ActivationResult = ComputeMd5Hex(code + Convert.ToBase64String(licence));
				}
				return null;
			}
			LicenseStatus status = verified ? LicenseStatus.Licensed : licence == null ? LicenseStatus.LicenseFileNotFound : LicenseStatus.InvalidSignature;
			LicenseServices.LicenseNotifier.GetInstance().NotifyStatusChanged(status);
			LicenseServices.LicenseNotifier.GetInstance().NotifyStatusListeners(status);
			LicenseServices.LicenseNotifier.GetInstance().NotifyStatusHandlers(status);
			if (verified) return new EmbeddedLicense(this, Convert.ToBase64String(licence));
			if (licence == null) LicenseActivation.LicenseActivator.ShowUnlicensedMessage(); else LicenseActivation.LicenseActivator.ShowInvalidMessage();
			if (allowExceptions) throw new LicenseException(type);
			return null;
		}

		private static string LicenseFileName => typeof(EmbeddedLicenseProvider).Assembly.GetName().Name + ".license";

		/// <summary>
		/// Turns an RSA public key in its XML text form into a key; other text throws.
		/// </summary>
		internal static RSA e9rLudLMY(string keyText)
		{
			RSA key = RSA.Create();
			key.FromXmlString(keyText);
			return key;
		}

		/// <summary>
		/// True only when signature is the key's signature of data; false on any failure.
		/// </summary>
		internal static bool eChRbxBo1(RSA key, byte[] data, byte[] signature)
		{
			try {
				return key.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			} catch {
				return false;
			}
		}

		/// <summary>
		/// The six hardware options as text, one digit a flag in parameter order.
		/// </summary>
		internal static string BuildActivationOptions(bool e, bool t, bool u, bool v, bool w, bool x)
		{
			return string.Concat(new[] { e, t, u, v, w, x }.Select(flag => flag ? "1" : "0"));
		}

		// The machine identifiers: processor, machine name, operating system, network adapter,
		// machine id and system disk size; a source the machine does not offer gives empty text.
		internal static string GetFingerprintSource1() => ReadSource(() => Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? File.ReadLines("/proc/cpuinfo").First(l => l.StartsWith("model name")));
		internal static string GetFingerprintSource2() => ReadSource(() => Environment.MachineName);
		internal static string GetFingerprintSource3() => ReadSource(() => Environment.OSVersion.VersionString);
		internal static string GetFingerprintSource4() => ReadSource(() => NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).Select(n => n.GetPhysicalAddress().ToString()).First(a => a.Length > 0));
		internal static string GetFingerprintSource5() => ReadSource(() => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null));
		internal static string GetFingerprintSource6() => ReadSource(() => new DriveInfo(Path.GetPathRoot(Path.GetTempPath())).TotalSize.ToString());

		private static string ReadSource(Func<string> read)
		{
			try {
				return read() ?? "";
			} catch {
				return "";
			}
		}

		internal partial class LicenseConstants
		{
			internal static string epVobur93, ValidateMethodName, ResolveKeyMethodName, StoreKeyName, SavedKeyName, CurrentDomainName,
				AssembliesMethodName, UsageModeName, SavedLicenseKeyName, ContextTypeName, ListAddName, ListIndexName, ProcessNameField,
				e71iB4udp, EncryptorName, EncodingName, StreamWriteName, StreamCloseName, BaseDirectoryName, DirectoryExistsName,
				StoredPathName, ResourceNamesName, AssemblyNameField, ewm3Huacd, ProcessWindowName, FlagsBuilderName, esbsFRyuG,
				ConfigName, CacheKeyName, TempKeyName, LogKeyName, HostKeyName, ServerKeyName, UserKeyName;
		}
	}

	/// <summary>
	/// The licence that the provider hands to the component model.
	/// </summary>
	internal class EmbeddedLicense : License
	{
		private readonly EmbeddedLicenseProvider provider;
		private string key;

		internal EmbeddedLicense(EmbeddedLicenseProvider provider, string key)
		{
			this.provider = provider;
			this.key = key;
		}

		public override string LicenseKey => key;

		public override void Dispose()
		{
			key = null;
		}
	}
}
