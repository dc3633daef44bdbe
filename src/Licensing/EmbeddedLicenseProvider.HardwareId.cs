/*
 * Builds a machine fingerprint by appending six segments in a fixed order. Each segment is two MD5
 * hash bytes, formatted with strings read from resources. An included segment hashes the text from
 * its identifier source as UTF-16 and takes bytes 3 and 11. An excluded segment hashes the text
 * built so far instead, so it depends on every earlier segment. Segment 1 is the one exception:
 * when excluded, it becomes a fixed resource string.
 */
using System.Text;
using System.ComponentModel;
using System.Management;
using System.Resources;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Licensing
{
	internal partial class EmbeddedLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Used only as the lock object in GetHardwareId. It must be assigned before the first
		/// call, because locking on a null reference throws ArgumentNullException.
		/// </summary>
		internal static object CachedInstance;
		/// <summary>
		/// The parameters are not in segment order: includePart2 comes first and includePart1
		/// fifth, so positional callers must take care. On one machine, the same flags give the
		/// same result as long as each source returns the same text.
		/// </summary>
		internal static string GetHardwareId(bool includePart2, 
			bool includePart3, bool includePart4, bool includePart5, bool includePart1, bool includePart6)
		{
			lock (CachedInstance)
			{
				string id = "";
				MD5 md5 = new MD5CryptoServiceProvider();
				if (includePart1)
				{
					byte[] hash1 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource5()));
					// This assignment replaces the empty id instead of appending to it, so part 1,
					// or its fixed replacement, always starts the result.
					id = hash1[3].ToString(ResourceStrings.FeatureGate
						.GetString(7992));
					id = id + hash1[11].ToString(ResourceStrings.FeatureGate
						.GetString(8000)) + ResourceStrings.FeatureGate
						.GetString(8008);
				}
				else
					id = ResourceStrings.FeatureGate.GetString(8014);
				if (includePart2)
				{
					byte[] hash2 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource1()));
					id = id + hash2[3].ToString(ResourceStrings.FeatureGate
						.GetString(8028));
					id = id + hash2[11].ToString(ResourceStrings.FeatureGate
						.GetString(8036)) + ResourceStrings.FeatureGate
						.GetString(8044);
				}
				else
				{
					// Hashing the partial id means part 2's fallback depends only on part 1,
					// whether part 1 was included or replaced.
					byte[] fallback2 = md5.ComputeHash(Encoding.Unicode.GetBytes(id));
					id = id + fallback2[6].ToString(ResourceStrings.FeatureGate
						.GetString(8050));
					id = id + fallback2[7].ToString(ResourceStrings.FeatureGate
						.GetString(8058)) + ResourceStrings.FeatureGate
						.GetString(8066);
				}
				if (includePart3)
				{
					byte[] hash3 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource2()));
					id = id + hash3[3].ToString(ResourceStrings.FeatureGate
						.GetString(8072));
					id = id + hash3[11].ToString(ResourceStrings.FeatureGate
						.GetString(8080)) + ResourceStrings.FeatureGate
						.GetString(8088);
				}
				else
				{
					// The id now contains part 2, so switching part 2 on or off also changes this
					// fallback.
					byte[] fallback3 = md5.ComputeHash(Encoding.Unicode.GetBytes(id));
					id = id + fallback3[15].ToString(ResourceStrings.FeatureGate
						.GetString(8094));
					id = id + fallback3[7].ToString(ResourceStrings.FeatureGate
						.GetString(8102)) + ResourceStrings.FeatureGate
						.GetString(8110);
				}
				if (includePart4)
				{
					byte[] hash4 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource3()));
					id = id + hash4[3].ToString(ResourceStrings.FeatureGate
						.GetString(8116));
					id = id + hash4[11].ToString(ResourceStrings.FeatureGate
						.GetString(8124)) + ResourceStrings.FeatureGate
						.GetString(8132);
				}
				else
				{
					byte[] fallback4 = md5.ComputeHash(Encoding.Unicode.GetBytes(id));
					id = id + fallback4[2].ToString(ResourceStrings.FeatureGate
						.GetString(8138));
					id = id + fallback4[14].ToString(ResourceStrings.FeatureGate
						.GetString(8146)) + ResourceStrings.FeatureGate
						.GetString(8154);
				}
				if (includePart5)
				{
					byte[] hash5 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource4()));
					id = id + hash5[3].ToString(ResourceStrings.FeatureGate
						.GetString(8160));
					id = id + hash5[11].ToString(ResourceStrings.FeatureGate
						.GetString(8168)) + ResourceStrings.FeatureGate
						.GetString(8176);
				}
				else
				{
					byte[] fallback5 = md5.ComputeHash(Encoding.Unicode.GetBytes(id));
					id = id + fallback5[1].ToString(ResourceStrings.FeatureGate
						.GetString(8182));
					id = id + fallback5[9].ToString(ResourceStrings.FeatureGate
						.GetString(8190)) + ResourceStrings.FeatureGate
						.GetString(8198);
				}
				// Unlike parts 1 to 5, the last segment appends no trailing resource string after
				// its two bytes.
				if (includePart6)
				{
					byte[] hash6 = md5.ComputeHash(Encoding.Unicode.GetBytes(
						GetFingerprintSource6()));
					id = id + hash6[3].ToString(ResourceStrings.FeatureGate
						.GetString(8204));
					id = id + hash6[11].ToString(ResourceStrings.FeatureGate
						.GetString(8212));
				}
				else
				{
					byte[] fallback6 = md5.ComputeHash(Encoding.Unicode.GetBytes(id));
					id = id + fallback6[6].ToString(ResourceStrings.FeatureGate
						.GetString(8220));
					id = id + fallback6[8].ToString(ResourceStrings.FeatureGate
						.GetString(8228));
				}
				return id;
			}
		}
	}
}
