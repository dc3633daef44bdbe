/*
 * Keeps licence data as key/value text, encrypts it and checks a length-prefixed byte block.
 * LicenseConstants fills its key names once, in its static constructor, from numbered resource
 * lookups. LicenseData2 uses those names as keys: Serialize writes its eight fields as pairs,
 * encrypts the UTF-16 bytes with Rijndael in CBC mode and returns Base64, and Deserialize undoes
 * each step. The key and IV given to Deserialize must match those used by Serialize.
 * ChecksumVerifier holds default settings and splits a byte block into two parts for one check
 * call.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;
using System.Collections;

namespace Licensing
{
	#region EmbeddedLicenseProvider

	internal partial class EmbeddedLicenseProvider : LicenseProvider
	{

		#region LicenseConstants

		internal partial class LicenseConstants
		{
			/// <summary>
			/// Runs once, before the first use of any LicenseConstants member, so every name is set
			/// before LicenseData2 or ChecksumVerifier reads it.
			/// </summary>
			static LicenseConstants()
			{
				Bootstrap.Initializer.Initialize();
				epVobur93 = ResourceStrings.FeatureGate.GetString(9722);
				ValidateMethodName = ResourceStrings.FeatureGate.GetString(9772);
				ResolveKeyMethodName = ResourceStrings.FeatureGate.GetString(9788);
				StoreKeyName = ResourceStrings.FeatureGate.GetString(9826);
				SavedKeyName = ResourceStrings.FeatureGate.GetString(9858);
				CurrentDomainName = ResourceStrings.FeatureGate.GetString(9896);
				AssembliesMethodName = ResourceStrings.FeatureGate.GetString(9938);
				UsageModeName = ResourceStrings.FeatureGate.GetString(9980);
				SavedLicenseKeyName = ResourceStrings.FeatureGate.GetString(10018);
				ContextTypeName = ResourceStrings.FeatureGate.GetString(10056);
				ListAddName = ResourceStrings.FeatureGate.GetString(10102);
				ListIndexName = ResourceStrings.FeatureGate.GetString(10136);
				ProcessNameField = ResourceStrings.FeatureGate.GetString(10198);
				e71iB4udp = ResourceStrings.FeatureGate.GetString(10230);
				EncryptorName = ResourceStrings.FeatureGate.GetString(10256);
				EncodingName = ResourceStrings.FeatureGate.GetString(10286);
				StreamWriteName = ResourceStrings.FeatureGate.GetString(10310);
				StreamCloseName = ResourceStrings.FeatureGate.GetString(10348);
				BaseDirectoryName = ResourceStrings.FeatureGate.GetString(10380);
				DirectoryExistsName = ResourceStrings.FeatureGate.GetString(10422);
				StoredPathName = ResourceStrings.FeatureGate.GetString(10458);
				ResourceNamesName = ResourceStrings.FeatureGate.GetString(10496);
				AssemblyNameField = ResourceStrings.FeatureGate.GetString(10530);
				ewm3Huacd = ResourceStrings.FeatureGate.GetString(10566);
				ProcessWindowName = ResourceStrings.FeatureGate.GetString(10594);
				FlagsBuilderName = ResourceStrings.FeatureGate.GetString(10600);
				esbsFRyuG = ResourceStrings.FeatureGate.GetString(10606);
				ConfigName = ResourceStrings.FeatureGate.GetString(10612);
				CacheKeyName = ResourceStrings.FeatureGate.GetString(10618);
				TempKeyName = ResourceStrings.FeatureGate.GetString(10624);
				LogKeyName = ResourceStrings.FeatureGate.GetString(10630);
				HostKeyName = ResourceStrings.FeatureGate.GetString(10636);
				ServerKeyName = ResourceStrings.FeatureGate.GetString(10642);
				UserKeyName = ResourceStrings.FeatureGate.GetString(10650);
			}
		}

		#endregion

		#region LicenseData2
		/// <summary>
		/// Licence record whose fields travel through Serialize and Deserialize, each paired with
		/// one LicenseConstants key.
		/// </summary>
		internal class LicenseData2
		{


			internal DateTime StartDate;


			internal DateTime LastDate;



			/// <summary>
			/// Written under the ProcessWindowName key. Value2 goes under FlagsBuilderName,
			/// Quantity under esbsFRyuG and Value3 under ConfigName.
			/// </summary>
			internal int Value1;




			internal int Value2;
			internal int Quantity;
			/// <summary>
			/// Written under CacheKeyName. As a ulong it can hold values above Int64.MaxValue.
			/// </summary>
			internal ulong MachineId;



			internal int Value3;





			/// <summary>
			/// Free text written under HostKeyName.
			/// </summary>
			internal string Text = "";
			/// <summary>
			/// Scratch text shared by Serialize, AppendKey and AppendValue. After Serialize it
			/// holds the Base64 result, so calls on one instance must not overlap.
			/// </summary>
			string buffer = "";



			public LicenseData2()
			{
				Bootstrap.Initializer.Initialize();
				// Built from year, month and day only, so the time is midnight. This matches what
				// ParseDate yields after a round trip.
				StartDate = new DateTime((DateTime.Now).Year, (DateTime.Now).Month, (DateTime.Now).Day);
				LastDate = new DateTime((DateTime.Now).Year, (DateTime.Now).Month, (DateTime.Now).Day);
				// A record whose text has no Quantity pair keeps this 1 after Deserialize.
				Quantity = 1;
				Text = "";
				buffer = "";
			}


			/// <summary>
			/// Takes Base64 ciphertext, a key and an IV, undoes Serialize, then assigns the value
			/// of each known key. Keys missing from the text keep their current values and unknown
			/// keys are skipped. A repeated key is applied again, so the last one wins. Bad Base64
			/// or decryption errors occur before the try and are thrown to the caller; only parse
			/// errors give false.
			/// </summary>
			internal bool Deserialize(string e, byte[] t, byte[] u)
			{
				byte[] v = System.Convert.FromBase64String(e);
				RijndaelManaged w = new RijndaelManaged();
				w.Mode = CipherMode.CBC;
				// Key t must be 16, 24 or 32 bytes and IV u must be 16 bytes, the default Rijndael
				// block size, or CreateDecryptor throws.
				ICryptoTransform x = w.CreateDecryptor(t, u);
				MemoryStream y = new MemoryStream();
				CryptoStream z = new CryptoStream(y, x, CryptoStreamMode.Write);
				z.Write(v, 0, v.Length);
				// Completes the last block and strips its padding; without it the tail of the text
				// would be missing.
				z.FlushFinalBlock();
				byte[] aa = y.ToArray();
				y.Close();
				z.Close();
				// Decodes as UTF-16 to match the Encoding.Unicode bytes written by Serialize.
				e = Encoding.Unicode.GetString(aa, 0, aa.Length);
				try
				{
					string[] ab = e.Split(new Char[] { '|' });
					// Pieces are read two at a time, with the key at an even index and its value
					// right after. With 17 pieces, 17 / 2 = 8 pairs are read and the last lone
					// piece is ignored.
					for (int ac = 0; ac < ab.Length / 2; ac++)
					{
						if (ab[ac * 2] == LicenseConstants.ProcessWindowName)
						{
							Value1 = ParseInt(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.FlagsBuilderName)
						{
							Value2 = ParseInt(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.esbsFRyuG)
						{
							Quantity = ParseInt(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.ConfigName)
						{
							Value3 = ParseInt(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.CacheKeyName)
						{
							MachineId = ParseULong(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.TempKeyName)
						{
							StartDate = ParseDate(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.LogKeyName)
						{
							LastDate = ParseDate(ab[ac * 2 + 1]);
							continue;
						}
						if (ab[ac * 2] == LicenseConstants.HostKeyName)
						{
							Text = ab[ac * 2 + 1];
							continue;
						}
					}
				}
				catch
				{
					// Fields set from earlier pairs stay changed when a later pair fails.
					return false;
				}
				return true;

			}


			/// <summary>
			/// True only for an exact, case-sensitive match with one resource string. Null gives
			/// false.
			/// </summary>
			internal bool IsReservedValue(string e)
			{
				if (e == ResourceStrings.FeatureGate.GetString(10656))
				{
					return true;
				}
				return false;
			}

			internal int ParseInt(string e)
			{
				// Convert.ToInt32 returns 0 for null and throws FormatException or
				// OverflowException for bad text, which Deserialize turns into false.
				return System.Convert.ToInt32(e);
			}

			internal ulong ParseULong(string e)
			{
				return System.Convert.ToUInt64(e);
			}

			/// <summary>
			/// Reads the first eight characters by position as a four-digit year, a two-digit month
			/// and a two-digit day, and ignores anything after them. Shorter text, non-digits or an
			/// impossible day throw.
			/// </summary>
			internal DateTime ParseDate(string e)
			{
				string t = e.Substring(0, 4);
				string u = e.Substring(4, 2);
				string v = e.Substring(6, 2);
				return new DateTime(System.Convert.ToInt32(t), System.Convert.ToInt32(u), System.Convert.ToInt32(v));
			}




			/// <summary>
			/// Takes key e and IV t, rebuilds buffer as eight key/value pairs in a fixed order,
			/// then encrypts it and returns it as Base64.
			/// </summary>
			internal string Serialize(byte[] e, byte[] t)
			{
				// Clearing first keeps text from an earlier call out of this record.
				buffer = "";
				AppendKey(LicenseConstants.ProcessWindowName);
				AppendValue(Value1);
				AppendKey(LicenseConstants.FlagsBuilderName);
				AppendValue(Value2);
				AppendKey(LicenseConstants.esbsFRyuG);
				AppendValue(Quantity);
				AppendKey(LicenseConstants.ConfigName);
				AppendValue(Value3);
				AppendKey(LicenseConstants.CacheKeyName);
				// MachineId is boxed as a ulong, so AppendValue takes its ulong branch.
				AppendValue(MachineId);
				AppendKey(LicenseConstants.TempKeyName);
				AppendValue(StartDate);
				AppendKey(LicenseConstants.LogKeyName);
				AppendValue(LastDate);
				AppendKey(LicenseConstants.HostKeyName);
				AppendValue(Text);
				// Each character becomes two bytes before encryption.
				byte[] u = Encoding.Unicode.GetBytes(buffer);
				RijndaelManaged v = new RijndaelManaged();
				v.Mode = CipherMode.CBC;
				ICryptoTransform w = v.CreateEncryptor(e, t);
				MemoryStream x = new MemoryStream();
				CryptoStream y = new CryptoStream(x, w, CryptoStreamMode.Write);
				y.Write(u, 0, u.Length);
				y.FlushFinalBlock();
				byte[] z = x.ToArray();
				x.Close();
				y.Close();
				// buffer is left holding the Base64 text, not the plain pairs.
				buffer = System.Convert.ToBase64String(z);
				return buffer;
			}

			/// <summary>
			/// The pair separator goes only before the second and later keys, so the text never
			/// starts with it.
			/// </summary>
			internal void AppendKey(string e)
			{
				if (buffer.Length > 0)
				{
					buffer += ResourceStrings.FeatureGate.GetString(10662);
				}
				buffer += e;
			}

			/// <summary>
			/// Prepends the key/value separator, then writes the value according to its runtime
			/// type. Dates become year, month and day, each formatted by a resource format string
			/// and joined with no separator, which ParseDate reads by position. Any other type, and
			/// null, reaches the throw.
			/// </summary>
			internal void AppendValue(object e)
			{
				buffer += ResourceStrings.FeatureGate.GetString(10668);
				if (e is int)
				{
					buffer += (((int)e).ToString());
					return;
				}
				if (e is DateTime)
				{
					buffer += (((DateTime)e).Year.ToString(ResourceStrings.FeatureGate.GetString(10674)) + ((DateTime)e).Month.ToString(ResourceStrings.FeatureGate.GetString(10682)) + ((DateTime)e).Day.ToString(ResourceStrings.FeatureGate.GetString(10690)));
					return;
				}
				if (e is ulong)
				{
					buffer += (((ulong)e).ToString());
					return;
				}
				if (e is string)
				{
					buffer += (e.ToString());
					return;
				}
				throw (new Exception(ResourceStrings.FeatureGate.GetString(10698)));
			}

		}

		#endregion

		#region ChecksumVerifier
		private partial class ChecksumVerifier
		{

			#region Fields

			internal string Text1 = "";


			internal ArrayList Items = new ArrayList();


			internal bool Flag1 = true;

			internal bool Flag2 = true;

			internal bool Flag3;

			internal bool Flag4;

			internal bool Flag5;

			internal string Text2 = "";

			internal bool Flag6;

			internal bool Flag7 = true;

			internal bool Flag8;

			internal bool Flag9;

			internal bool Flag10 = true;

			internal bool Flag11;

			internal bool Flag12;

			internal string Text3 = "";

			internal bool Flag13 = true;

			internal bool Flag14;

			internal bool Flag15;

			internal string Text4 = ResourceStrings.FeatureGate.GetString(10734);

			/// <summary>
			/// Reading LicenseConstants here runs its static constructor first, so this name is
			/// already filled.
			/// </summary>
			internal string Text5 = LicenseConstants.ListIndexName;

			internal int Value1 = 5;

			internal int Value2;

			internal bool Flag16;

			internal bool Flag17;

			internal int Value3 = 31;

			internal bool Flag18;

			/// <summary>
			/// Taken at construction as one day after that moment, with the time included.
			/// </summary>
			internal DateTime DateValue = (DateTime.Now).AddDays(1);

			internal bool Flag19;

			internal int Value4 = 20;

			internal bool Flag20;

			internal int Value5 = 10;

			internal bool Flag21;

			internal int Value6 = 60;

			internal bool Flag22;

			internal int Value7 = 1;

			internal bool Flag23;

			internal bool Flag24 = true;

			internal bool Flag25 = true;

			internal bool Flag26 = true;

			internal bool Flag27 = true;

			internal bool Flag28 = true;

			internal bool Flag29 = true;

			internal bool Flag30 = true;

			internal bool Flag31 = true;

			internal bool Flag32 = true;

			internal bool Flag33 = true;

			internal bool Flag34 = true;

			internal bool Flag35 = true;

			internal bool Flag36;

			internal string Text6 = ResourceStrings.FeatureGate.GetString(10752);

			internal string Text7 = ResourceStrings.FeatureGate.GetString(11064);

			internal string Text8 = ResourceStrings.FeatureGate.GetString(11286);

			internal string Text9 = ResourceStrings.FeatureGate.GetString(11714);

			internal string Text10 = ResourceStrings.FeatureGate.GetString(11984);

			internal string Text11 = ResourceStrings.FeatureGate.GetString(12158);

			internal string Text12 = ResourceStrings.FeatureGate.GetString(12492);

			internal string Text13 = ResourceStrings.FeatureGate.GetString(12546);

			internal string Text14 = "";

			internal string Text15 = ResourceStrings.FeatureGate.GetString(12708);

			internal Hashtable Table = new Hashtable();

			#endregion

			#region Cryptography

			public ChecksumVerifier()
			{
				Bootstrap.Initializer.Initialize();
			}

			/// <summary>
			/// Expects a 4-byte little-endian Int32 length n, then n bytes, then the rest. It
			/// passes the rest and the first part, in that order, to eChRbxBo1 together with the
			/// result of e9rLudLMY. Any exception, such as null input or a negative length, gives
			/// false.
			/// </summary>
			internal bool Verify(byte[] e)
			{
				try
				{
					MemoryStream t = new MemoryStream(e);
					BinaryReader u = new BinaryReader(t);
					t.Position = 0;
					byte[] v = u.ReadBytes(u.ReadInt32());
					// The rest is the total less the prefix and the first part: a 300-byte block
					// with n = 128 gives 300 - 4 - 128 = 168 bytes.
					byte[] w = u.ReadBytes((int)t.Length - 4 - v.Length);
					u.Close();
					// Returns true only when that call returns true.
					if (EmbeddedLicenseProvider.eChRbxBo1(EmbeddedLicenseProvider.e9rLudLMY(ResourceStrings.FeatureGate.GetString(12730)), w, v))
						return true;
					return false;
				}
				catch
				{
					return false;
				}
			}

			#endregion


		}
		#endregion

	}

	#endregion

}
