/*
 * Encrypts UTF-8 text into AES-256 CBC ciphertext with PKCS7 padding, and decrypts it back. Both
 * methods derive the 32-byte key from the password and salt with the same SHA1 derivation over
 * 1000 iterations, and both use a 16-byte zero IV, so decryption only round-trips with the same
 * password and salt.
 */
using VelteVik.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LorneRo.Andriod
{
    public class ApeAndriodCrypto : ICrypto
    {
        /// <summary>
        /// The returned array holds only ciphertext, with no salt or IV, so the caller must keep
        /// the salt to decrypt it later.
        /// </summary>
        public byte[] EncryptAes(string data, string password, byte[] salt)
        {
            // https://stackoverflow.com/questions/27645527/aes-encryption-on-android-using-net-c-sharp-on-xamarin-and-java-on-native-andr
            var key = new PasswordDeriveBytes(password, salt, "SHA1", 1000).GetBytes(32); //256 bit
            AesManaged aes = new AesManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, Key = key, IV = new byte[16] };
           
            var dataBytes = Encoding.UTF8.GetBytes(data);

            using (MemoryStream stream = new MemoryStream())
            using (CryptoStream encryptStream = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                encryptStream.Write(dataBytes, 0, dataBytes.Length);
                // This writes the final padded block before the array is read. For example, 5
                // bytes of text become one 16-byte block.
                encryptStream.FlushFinalBlock();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A wrong password or salt, or truncated data, normally makes the padding check throw
        /// CryptographicException while reading.
        /// </summary>
        public string DecryptAes(byte[] data, string password, byte[] salt)
        {
            // https://stackoverflow.com/questions/27645527/aes-encryption-on-android-using-net-c-sharp-on-xamarin-and-java-on-native-andr
            var key = new PasswordDeriveBytes(password, salt, "SHA1", 1000).GetBytes(32); //256 bit
            AesManaged aes = new AesManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7, Key = key, IV = new byte[16] };

            using (MemoryStream stream = new MemoryStream(data))
            using (CryptoStream decryptStream = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (var outputStream = new MemoryStream())
                {
                    // Copying pulls every block through the decryptor, and the padding is stripped
                    // from the last block.
                    decryptStream.CopyTo(outputStream);
                    return Encoding.UTF8.GetString(outputStream.ToArray()); 
                }
            }
        }
    }
}
