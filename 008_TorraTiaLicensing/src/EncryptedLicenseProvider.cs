using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace TorraTia.Licensing
{
    public class EncryptedLicenseProvider : LicenseProvider
    {
        #region Constants

		const string base32Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

		#endregion

		#region Fields

		static byte[] publicKey;

		static byte[] privateKey;

		static EncryptedLicenseParameters parameters;

		#endregion

		#region Methods

		/// <summary>
		/// The XML argument is not read, and no static state changes here.
		/// </summary>
		public static void SetParameters(string xmlParameters)
		{
			// Do nothing
		}

		/// <summary>
		/// The getter always returns null and the setter ignores its value, so callers must handle
		/// a null result.
		/// </summary>
		public static EncryptedLicenseParameters Parameters
		{
			get
			{
				return null;
			}
			set
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Always returns an empty string, whatever the parameters or serial number.
		/// </summary>
		public virtual string GenerateKey(EncryptedLicenseParameters parameters, string productInfo, int serialNo)
		{
			return "";
		}

		public virtual string GenerateRuntimeKey(string designTimeLicenseKey)
		{
			return "";
		}


		public virtual void InstallLicense(Type type, EncryptedLicense license)
		{
			// Do nothing
		}

		public virtual EncryptedLicense InstallLicense(Type type, string licenseKey)
		{
			return null;
		}

		public virtual void InstallLicense(string licenseFile, EncryptedLicense license)
		{
			// Do nothing
		}

		public virtual EncryptedLicense InstallLicense(string licenseFile, string licenseKey)
		{
			return null;
		}

		public virtual void UninstallLicense(Type type)
		{
			// Do nothing
		}

		public virtual void UninstallLicense(string licenseFile)
		{
			// Do nothing
		}

		/// <summary>
		/// Every validation overload returns null for any input, including a null or empty key.
		/// </summary>
		public virtual EncryptedLicense ValidateLicenseKey(string licenseKey, LicenseContext context, Type type)
		{
			return null;
		}

        public EncryptedLicense ValidateLicenseKey(string licenseKey)
        {
			return null;
        }

		public EncryptedLicense ValidateLicenseKey(string licenseParameters, string licenseKey)
        {
			return null;
        }

		public virtual EncryptedLicense GetLicense(string licenseFile)
        {
			return null;
        }

		public EncryptedLicense GetLicense(string licenseParameters, string licenseFile)
        {
			return null;
        }

        /// <summary>
        /// Overrides the framework hook that the licensing system calls at design time and at run
        /// time. It always returns null, so the caller receives no licence from this provider.
        /// </summary>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
			return null;
        }

		public virtual EncryptedLicense GetLicense(LicenseContext context, Assembly assembly, Type type)
		{
			return null;
		}

		/// <summary>
		/// The encode and decode pair give an empty string and null, so neither result can be fed
		/// back into the other.
		/// </summary>
		protected internal virtual string EncodeToText(byte[] data, TextEncoding encoding)
		{
			return "";
		}

		protected internal virtual byte[] DecodeFromText(string text, TextEncoding encoding)
		{
			return null;
		}

		static byte[] CreateKeyBytes(object d, int version)
		{
			return null;
		}

		static byte[] CreateDataBytes(object d)
		{
			return null;
		}

		internal static void CreateData(object d)
		{
			// Do nothing
		}

		string CreateKey(EncryptedLicenseParameters parameters, byte[] KEY_BYTES, byte[] DATA_BYTES, int version)
		{
			return "";
		}

		protected virtual EncryptedLicense ValidateLicenseKey(string licenseKey, LicenseUsageMode usageMode, bool generateRuntimeLicenseKey, ref string runtimeLicenseKey)
		{
			return null;
		}

		protected virtual string ReadKeyFromFile(string licenseFile)
		{
			return "";
		}

		protected virtual void WriteKeyToFile(string licenseFile, string licenseKey)
		{
			// Do nothing
		}

		protected virtual string GetLicenseDirectory(LicenseContext context, Type type)
		{
			return "";
		}

		protected virtual string GetLicenseFilePath(LicenseContext context, Type type)
		{
			return "";
		}

		protected virtual void ShowError(string title, string message)
		{
			// Do nothing
		}

		#endregion
	}
}
