using System;
using System.Security.Cryptography;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Text;


namespace com.torratia.emaillistener
{
    /// <summary>
    /// Static members only; shared across the whole process.
    /// </summary>
    public class Common
    {
        static string _password;
        static bool _isConfigured;
        static byte[] _key;

        /// <summary>
        /// Unsubscribes the assembly.
        /// </summary>
        /// <param name="assemblyPath">The assembly path.</param>
        public static void UnSubscribeAssembly(string assemblyPath)
        {
        }

        /// <summary>
        /// Derives the AES key once from the product pass phrase; every program of the product
        /// (client, server monitor, service) gets the same key, so each reads what the others saved.
        /// </summary>
        private static void Configure()
        {
            if (!_isConfigured)
            {
                _password = "TorraTia.com.emaillistener.Common";
                using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(_password, Encoding.UTF8.GetBytes("TorraTia.com"), 1000))
                {
                    _key = derive.GetBytes(32);
                }
                _isConfigured = true;
            }
        }

        /// <param name="toDecryptString">To decrypt string.</param>
        /// <returns>System.String.</returns>
        public static string Decrypt(string toDecryptString)
        {
            // Input is Base64 of IV + AES-CBC ciphertext, as written by Encrypt; anything else
            // throws (FormatException or CryptographicException).
            Configure();
            byte[] data = Convert.FromBase64String(toDecryptString);
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                byte[] iv = new byte[aes.BlockSize / 8];
                if (data.Length < iv.Length)
                {
                    throw new CryptographicException("Not an encrypted value");
                }
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <param name="toEncryptString">To encrypt string.</param>
        /// <returns>System.String.</returns>
        public static string Encrypt(string toEncryptString)
        {
            // AES with a fresh IV per value, written as Base64 so it is safe inside XML.
            Configure();
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(toEncryptString);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] data = new byte[aes.IV.Length + cipher.Length];
                    Array.Copy(aes.IV, data, aes.IV.Length);
                    Array.Copy(cipher, 0, data, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(data);
                }
            }
        }
    }
}
