namespace VelteVik.Common
{
    /// <summary>
    /// AES encryption of the platform (on Android: ApeAndriodCrypto).
    /// </summary>
    public interface ICrypto
    {
        byte[] EncryptAes(string data, string password, byte[] salt);

        string DecryptAes(byte[] data, string password, byte[] salt);
    }

    /// <summary>
    /// Holds the platform's <see cref="ICrypto"/> for the shared code.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// EncryptedString calls this without a null check, so it must be set before any secret is
        /// made or read.
        /// </summary>
        public static ICrypto Implementation { get; set; }
    }
}
