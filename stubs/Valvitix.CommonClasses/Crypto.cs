// Stand-in for Valvitix.CommonClasses.Crypto from the maker's common library, which is not
// available here. Written from its one caller (the directory lookup), which builds it from the
// key setting and decrypts the APN passwords the directory service sends.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Valvitix.CommonClasses
{
    /// <summary>
    /// AES in CBC mode with PKCS7 padding. The key is the SHA-256 hash of the UTF-8 key text, so
    /// any key text gives a 256-bit key. A cipher text is Base64 of the 16-byte IV followed by the
    /// encrypted UTF-8 plain text.
    /// </summary>
    public class Crypto
    {
        private readonly byte[] _key;

        /// <summary>
        /// Initializes a new instance of the <see cref="Crypto"/> class.
        /// </summary>
        /// <param name="key">The shared key text.</param>
        public Crypto(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                _key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
        }

        /// <summary>
        /// Decrypts a Base64 cipher text (IV then data). Text that is not Base64, or that does not
        /// decrypt with this key, throws (FormatException or CryptographicException).
        /// </summary>
        public string Decrypt_CBC(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            if (data.Length < 32 || data.Length % 16 != 0)
                throw new CryptographicException("Cipher text has an invalid length");

            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = _key;
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
