using System;
using System.Security.Cryptography;
using System.Configuration.Install;
using System.ServiceProcess;


namespace com.torratia.emaillistener
{
    /// <summary>
    /// Static members only; shared across the whole process.
    /// </summary>
    public class Common
    {
        static string _password;
        static bool _isConfigured;

        /// <summary>
        /// Unsubscribes the assembly.
        /// </summary>
        /// <param name="assemblyPath">The assembly path.</param>
        public static void UnSubscribeAssembly(string assemblyPath)
        {
        }

        /// <param name="toDecryptString">To decrypt string.</param>
        /// <returns>System.String.</returns>
        public static string Decrypt(string toDecryptString)
        {
            // Always returns an empty string whatever the input, so callers cannot round-trip a
            // value through Encrypt and Decrypt.
            return "";
        }

        /// <param name="toEncryptString">To encrypt string.</param>
        /// <returns>System.String.</returns>
        public static string Encrypt(string toEncryptString)
        {
            // Always returns an empty string, so any stored result loses the original text.
            return "";
        }
    }
}
