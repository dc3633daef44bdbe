using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using IntelliLock.Licensing;
using Licensing;
using Xunit;

namespace ZenviVioAccessBridge.Tests
{
    [Collection("Bridge")]
    public class LicenceTests
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("0123456789abcdef");
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes("fedcba9876543210");

        // A block as Verify reads it: a length, a signature of that length, then the data.
        private static byte[] Block(int length, int signatureBytes, int dataBytes)
        {
            byte[] block = new byte[4 + signatureBytes + dataBytes];
            new Random(7).NextBytes(block);
            BitConverter.GetBytes(length).CopyTo(block, 0);
            return block;
        }

        [Fact]
        public void LicenseManagerRefusesTheBridgeAndCommonMethodsWithoutALicence()
        {
            BehindLicence.SetValidating(false);
            try
            {
                using (Dialogs.Answer("OK"))
                    Assert.False(LicenseManager.IsValid(typeof(AvatarAccessBridge)));
                Assert.Equal(LicenseStatus.LicenseFileNotFound, LicenseServices.LicenseNotifier.GetInstance().Status);
                using (Dialogs.Answer("OK"))
                    Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(CommonMethods)));

                // A refusal leaves no validation under way: the next check refuses too.
                using (Dialogs.Answer("OK"))
                    Assert.False(LicenseManager.IsValid(typeof(CommonMethods)));
            }
            finally
            {
                BehindLicence.SetValidating(true);
            }
        }

        [Fact]
        public void ActivationOperationsChangeNothingWithoutALicenceThatVerifies()
        {
            byte[] unsigned = Block(128, 128, 40);
            Assert.False(LicenseVerification.LicenseDataCache.HasLicenseData(unsigned));
            Assert.Empty(LicenseVerification.LicenseDataCache.LoadLicenseData(unsigned));
            Assert.Equal("", LicenseActivation.LicenseActivator.DeactivateLicense());
            Assert.False(LicenseActivation.LicenseActivator.ReactivateLicense(Convert.ToBase64String(unsigned)));
            Assert.False(LicenseActivation.LicenseActivator.ReactivateLicense("not a licence"));
        }

        [Fact]
        public void ChecksumVerifierRefusesShortNegativeAndUnsignedBlocks()
        {
            Type verifierType = typeof(EmbeddedLicenseProvider).GetNestedType("ChecksumVerifier", BindingFlags.NonPublic);
            object verifier = Activator.CreateInstance(verifierType);
            Func<byte[], bool> verify = block => (bool)verifierType.GetMethod("Verify", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(verifier, new object[] { block });
            Assert.False(verify(new byte[] { 1, 0 }));
            Assert.False(verify(Block(-1, 0, 20)));
            Assert.False(verify(Block(128, 128, 40)));
        }

        [Fact]
        public void LicenceRecordTextIsReadBackAndBrokenTextAnswersFalse()
        {
            EmbeddedLicenseProvider.LicenseData2 record = new EmbeddedLicenseProvider.LicenseData2 { Text = "site" };
            EmbeddedLicenseProvider.LicenseData2 back = new EmbeddedLicenseProvider.LicenseData2 { Quantity = 9, Text = "other" };
            Assert.True(back.Deserialize(record.Serialize(Key, Iv), Key, Iv));
            Assert.Throws<CryptographicException>(() => back.Deserialize(record.Serialize(Key, Iv), Iv, Key));

            // Pairs as Deserialize reads them: a lone last piece is left, a repeated key wins last.
            string pairs = string.Join("|", EmbeddedLicenseProvider.LicenseConstants.ProcessWindowName, "3",
                EmbeddedLicenseProvider.LicenseConstants.CacheKeyName, ulong.MaxValue.ToString(),
                EmbeddedLicenseProvider.LicenseConstants.TempKeyName, "20260131",
                EmbeddedLicenseProvider.LicenseConstants.ProcessWindowName, "4", "lone");
            Assert.True(back.Deserialize(Encrypt(pairs), Key, Iv));
            Assert.Equal(4, back.Value1);
            Assert.Equal(ulong.MaxValue, back.MachineId);
            Assert.Equal(new DateTime(2026, 1, 31), back.StartDate);
            Assert.False(back.Deserialize(Encrypt(EmbeddedLicenseProvider.LicenseConstants.esbsFRyuG + "|many"), Key, Iv));
            Assert.False(back.Deserialize(Encrypt(EmbeddedLicenseProvider.LicenseConstants.LogKeyName + "|2026"), Key, Iv));
        }

        private static string Encrypt(string text)
        {
            using (RijndaelManaged cipher = new RijndaelManaged { Mode = CipherMode.CBC })
            using (ICryptoTransform encryptor = cipher.CreateEncryptor(Key, Iv))
            {
                byte[] plain = Encoding.Unicode.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        [Fact]
        public void MachineFingerprintKeepsItsSixGroupForm()
        {
            string all = EmbeddedLicenseProvider.ComputeMachineFingerprint(true, true, true, true, true, true);
            Assert.Matches(new Regex("^([0-9A-F]{4}-){5}[0-9A-F]{4}$"), all);
            Assert.Equal(all, EmbeddedLicenseProvider.ComputeMachineFingerprint(true, true, true, true, true, true));
            Assert.Matches(new Regex("^SI7-([0-9A-F]{4}-){4}[0-9A-F]{4}$"), EmbeddedLicenseProvider.ComputeMachineFingerprint(false, false, false, false, false, false));
            Assert.NotEqual(all, EmbeddedLicenseProvider.ComputeMachineFingerprint(true, true, true, true, true, false));
        }
    }
}
