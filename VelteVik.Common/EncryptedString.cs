using System.Security.Cryptography;
using Newtonsoft.Json;

namespace VelteVik.Common
{
    /// <summary>
    /// A secret (password, auth token) kept encrypted by <see cref="Crypto.Implementation"/>, so the settings file
    /// it is serialised into never holds it in clear. default(EncryptedString) holds no value.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public struct EncryptedString
    {
        private const string Password = "VelteVik.Common.EncryptedString";

        [JsonProperty("data")]
        private byte[] _data;

        [JsonProperty("salt")]
        private byte[] _salt;

        public EncryptedString(string value)
        {
            _data = null;
            _salt = null;
            // Null and empty both leave no value, so Value gives null for an empty string too.
            if (string.IsNullOrEmpty(value)) return;
            // A fresh 16-byte salt for each value; it is serialised next to the data and is needed
            // to decrypt it.
            _salt = RandomNumberGenerator.GetBytes(16);
            _data = Crypto.Implementation.EncryptAes(value, Password, _salt);
        }

        public bool HasValue => _data != null;

        /// <summary>
        /// Decrypts on every read; no clear text is kept in the struct.
        /// </summary>
        public string Value => HasValue ? Crypto.Implementation.DecryptAes(_data, Password, _salt) : null;
    }
}
