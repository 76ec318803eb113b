using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsProviderKeepsSettingsAndTellsOfChanges()
        {
            var settings = new SettingsProvider();
            var updated = new List<AppSetting>();
            settings.SettingUpdated += (sender, key) => updated.Add(key);

            Assert.Null(settings.GetSetting<List<int>>(AppSetting.SubscribedProjects));
            Assert.Equal(0, settings.GetSetting<int>(AppSetting.CurrentProjectId));

            settings.SetSetting(AppSetting.SubscribedProjects, new List<int> { 4, 9 });
            settings.SetSetting(AppSetting.CurrentProjectId, 9);

            Assert.Equal(new[] { 4, 9 }, settings.GetSetting<List<int>>(AppSetting.SubscribedProjects));
            Assert.Equal(9, settings.GetSetting<int>(AppSetting.CurrentProjectId));
            Assert.Equal(new[] { AppSetting.SubscribedProjects, AppSetting.CurrentProjectId }, updated);

            settings.IsInternetAvailable = false;
            Assert.False(settings.IsFastConnection);
        }

        // AES through .NET, as the platform's ICrypto does it on the device.
        private class AesCrypto : ICrypto
        {
            private static Aes Create(string password, byte[] salt)
            {
                var aes = Aes.Create();
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 32);
                aes.IV = new byte[16];
                return aes;
            }

            public byte[] EncryptAes(string data, string password, byte[] salt)
            {
                using (var aes = Create(password, salt))
                    return aes.EncryptCbc(Encoding.UTF8.GetBytes(data), aes.IV);
            }

            public string DecryptAes(byte[] data, string password, byte[] salt)
            {
                using (var aes = Create(password, salt))
                    return Encoding.UTF8.GetString(aes.DecryptCbc(data, aes.IV));
            }
        }

        [Fact]
        public void EncryptedStringIsStoredEncryptedAndReadBack()
        {
            Crypto.Implementation = new AesCrypto();
            var settings = new SettingsProvider();
            settings.SetSetting(AppSetting.LoginPassword, new EncryptedString("s3cret!"));
            var password = settings.GetSetting<EncryptedString>(AppSetting.LoginPassword);

            Assert.True(password.HasValue);
            Assert.Equal("s3cret!", password.Value);
            Assert.DoesNotContain("s3cret", Newtonsoft.Json.JsonConvert.SerializeObject(password));

            settings.SetSetting(AppSetting.LoginPassword, default(EncryptedString));
            Assert.False(settings.GetSetting<EncryptedString>(AppSetting.LoginPassword).HasValue);
            Assert.False(new EncryptedString("").HasValue);
        }
    }
}
